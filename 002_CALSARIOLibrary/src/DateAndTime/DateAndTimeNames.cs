/*
 * Turns days, months and elapsed time units into display names. Day and month names come from the
 * current UI culture's DateTimeFormat. The int overloads use a Monday-first numbering from 1 to 7,
 * which DayNumberToDayOfWeek converts to DayOfWeek and DayOfWeekToDayNumber converts back. Time
 * unit words come from Language, in the singular only for a count of exactly 1.
 */
using System;
using Microsoft.Phone.Globalization;
using CALSARIO.Library.Languages;
using CALSARIO.Library.Units;

namespace CALSARIO.Library.DateAndTime
{
  public class DateAndTimeNames
  {
    public static string GetNameOfDay(DayOfWeek dayOfWeek)
    {
      return System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(dayOfWeek);
    }

    /// <summary>
    /// For example, 7 maps to Sunday and returns the culture's name for Sunday.
    /// </summary>
    public static string GetNameOfDay(int day)
    {
      return GetNameOfDay(DayNumberToDayOfWeek(day));
    }

    public static string GetAbbreviatedDayName(DayOfWeek dayOfWeek)
    {
      return System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.GetAbbreviatedDayName(dayOfWeek);
    }

    public static string GetAbbreviatedDayName(int day)
    {
      return GetAbbreviatedDayName(DayNumberToDayOfWeek(day));
    }

    /// <summary>
    /// The month is 1-based; DateTimeFormatInfo accepts 1 to 13 and throws
    /// ArgumentOutOfRangeException outside that range.
    /// </summary>
    public static string GetMonthName(int month)
    {
      return System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.GetMonthName(month);
    }

    public static string GetAbbreviatedMonthName(int month)
    {
      return System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.GetAbbreviatedMonthName(month);
    }

    /// <summary>
    /// Unlike DayOfWeek, where Sunday is 0, this numbering puts Sunday at 7. Numbers outside 1 to
    /// 7, such as 0 or 8, fall back to Monday instead of throwing.
    /// </summary>
    public static DayOfWeek DayNumberToDayOfWeek(int dayNumber)
    {
      switch (dayNumber)
      {
        case 1:
          return DayOfWeek.Monday;
        case 2:
          return DayOfWeek.Tuesday;
        case 3:
          return DayOfWeek.Wednesday;
        case 4:
          return DayOfWeek.Thursday;
        case 5:
          return DayOfWeek.Friday;
        case 6:
          return DayOfWeek.Saturday;
        case 7:
          return DayOfWeek.Sunday;
      }
      return DayOfWeek.Monday;
    }

    public static int DayOfWeekToDayNumber(DayOfWeek dayOfWeek)
    {
      switch (dayOfWeek)
      {
        case DayOfWeek.Monday:
          return 1;
        case DayOfWeek.Tuesday:
          return 2;
        case DayOfWeek.Wednesday:
          return 3;
        case DayOfWeek.Thursday:
          return 4;
        case DayOfWeek.Friday:
          return 5;
        case DayOfWeek.Saturday:
          return 6;
        case DayOfWeek.Sunday:
          return 7;
      }
      // Reached only by a DayOfWeek value cast from a number outside the enum, which gets 1.
      return 1;
    }


    public static string SingularPluralForTimeUnit(int ellapsed, TimeUnit timeUnit)
    {
      // Only exactly 1 takes the singular; 0, negative and larger counts use the plural, so 0 with
      // Day gives Language.Days.
      if (ellapsed == 1)
      {
        switch (timeUnit)
        {
          case TimeUnit.Year:
            return Language.Year;
          case TimeUnit.Month:
            return Language.Month;
          case TimeUnit.Week:
            return Language.Week;
          case TimeUnit.Day:
            return Language.Day;
          case TimeUnit.Hour:
            return Language.Hour;
          case TimeUnit.Minute:
            return Language.Minute;
          case TimeUnit.Second:
            return Language.Second;
          case TimeUnit.Millisecond:
            return Language.Millisecond;
          // Undef and any undefined value give an empty string, so the caller appends no word.
          case TimeUnit.Undef:
          default:
            return string.Empty;
        }
      }
      else
      {
        switch (timeUnit)
        {
          case TimeUnit.Year:
            return Language.Years;
          case TimeUnit.Month:
            return Language.Months;
          case TimeUnit.Week:
            return Language.Weeks;
          case TimeUnit.Day:
            return Language.Days;
          case TimeUnit.Hour:
            return Language.Hours;
          case TimeUnit.Minute:
            return Language.Minutes;
          case TimeUnit.Second:
            return Language.Seconds;
          case TimeUnit.Millisecond:
            return Language.Milliseconds;
          case TimeUnit.Undef:
          default:
            return string.Empty;
        }
      }
    }
  }
}
