/*
 * Describes how a task repeats. RepeatCylceType picks the cycle, and the interface offers
 * read-only settings for each cycle. The settings are grouped by the prefix of that cycle (Dayly_,
 * Weekly_, Monthly_, Yearly_), and weekly repetition adds seven weekday flags.
 */
namespace CALSARIO.Library.DateAndTime
{
    /// <summary>
    /// None is the first member, so it is also the default value of this enum.
    /// </summary>
    public enum RepeatCylceType
    {
        None,
        Dayly,
        Weekly,
        Monthly,
        Yearly
    }

    /// <summary>
    /// Wiederholung einer Aufgabe, wie CalculateExecution sie liest; Weekly_Day1 = Montag ... Weekly_Day7 = Sonntag.
    /// </summary>
    public interface ITaskRepeatParameter
    {
        RepeatCylceType RepeatCycle { get; }
        int Dayly_EveryDay { get; }
        int Weekly_EveryWeek { get; }
        bool Weekly_Day1 { get; }
        bool Weekly_Day2 { get; }
        bool Weekly_Day3 { get; }
        bool Weekly_Day4 { get; }
        bool Weekly_Day5 { get; }
        bool Weekly_Day6 { get; }
        bool Weekly_Day7 { get; }
        int Monthly_EveryDay { get; }
        int Monthly_EveryMonth { get; }
        int Yearly_EveryDay { get; }
        int Yearly_EveryMonth { get; }
        int Yearly_EveryYear { get; }
    }
}
