/*
 * Computes the next due date of a recurring task from a start date and today's date, for daily,
 * weekly, monthly or yearly cycles. The public overload strips the time from both dates and
 * dispatches on the cycle. Each private helper steps forward from the start date until it passes
 * today. Wished days of the month are clamped to the month's length on every step, so a wish of
 * the 31st falls back to the last day of shorter months.
 */
using System;
using System.Globalization;

namespace CALSARIO.Library.DateAndTime
{
    public static class CalculateExecution
    {
        private static GregorianCalendar gregorianCalendar = new GregorianCalendar();

        public static DateTime? NextExecutionDateForTask(ITaskRepeatParameter task)
        {
            // Uses the current date both as the start of the cycle and as today.
            return CalculateExecution.NextExecutionDateForTask(task, DateTime.Now, DateTime.Now);
        }

        public static DateTime? NextExecutionDateForTask(ITaskRepeatParameter task, DateTime relativeTo, DateTime now)
        {
            // Only the date part counts; times are dropped so that the comparisons below work day
            // by day.
            relativeTo = new DateTime(relativeTo.Year, relativeTo.Month, relativeTo.Day);
            now = new DateTime(now.Year, now.Month, now.Day);
            if (task == null)
            {
                return null;
            }
            switch (task.RepeatCycle)
            {
                case RepeatCylceType.None: return null;
                case RepeatCylceType.Dayly: return NextExecutionDateForDay(task, relativeTo, now);
                case RepeatCylceType.Weekly: return NextExecutionDateForWeek(task, relativeTo, now);
                case RepeatCylceType.Monthly: return NextExecutionDateForMonth(task, relativeTo, now);
                case RepeatCylceType.Yearly: return NextExecutionDateForYear(task, relativeTo, now);
                default: return null;
            }
        }

        /// <summary>
        /// Unlike the other cycles, this accepts today itself: relativeTo March 1, every 3 days,
        /// now March 7 gives March 4, then March 7, which is returned.
        /// </summary>
        private static DateTime? NextExecutionDateForDay(ITaskRepeatParameter task, DateTime relativeTo, DateTime now)
        {
            DateTime check = relativeTo.AddDays(task.Dayly_EveryDay);
            while (check < now)
            {
                check = check.AddDays(task.Dayly_EveryDay);
            }
            return check;
        }

        private static DateTime? NextExecutionDateForWeek(ITaskRepeatParameter task, DateTime relativeTo, DateTime now)
        {
            //no day defined:
            if (!task.Weekly_Day1 && !task.Weekly_Day2 && !task.Weekly_Day3 && !task.Weekly_Day4 &&
                !task.Weekly_Day5 && !task.Weekly_Day6 && !task.Weekly_Day7)
            {
                return null;
            }

            // Advances one day at a time until it finds a ticked weekday strictly after now. After
            // an unsuitable Sunday it jumps to that week's Monday plus Weekly_EveryWeek weeks, so
            // with every 2 weeks the following week is skipped.
            DateTime check = relativeTo;
            while (check <= now || !IsPossibleDay(check, task))
            {

                if (gregorianCalendar.GetDayOfWeek(check) == DayOfWeek.Sunday)
                {
                    check = GetMonday(check);
                    check = check.AddDays(task.Weekly_EveryWeek * 7);

                }
                else
                {

                    check = check.AddDays(1);
                }
            }
            return check;
        }

        private static DateTime GetMonday(DateTime dt)
        {
            while (gregorianCalendar.GetDayOfWeek(dt) != DayOfWeek.Monday)
            {
                dt = dt.AddDays(-1);
            }
            return dt;
        }

        private static bool IsPossibleDay(DateTime dt, ITaskRepeatParameter task)
        {
            switch (gregorianCalendar.GetDayOfWeek(dt))
            {
                case DayOfWeek.Monday: return task.Weekly_Day1;
                case DayOfWeek.Tuesday: return task.Weekly_Day2;
                case DayOfWeek.Wednesday: return task.Weekly_Day3;
                case DayOfWeek.Thursday: return task.Weekly_Day4;
                case DayOfWeek.Friday: return task.Weekly_Day5;
                case DayOfWeek.Saturday: return task.Weekly_Day6;
                case DayOfWeek.Sunday: return task.Weekly_Day7;
                default: return false;
            }
        }


        private static DateTime? NextExecutionDateForMonth(ITaskRepeatParameter task, DateTime relativeTo, DateTime now)
        {
            int day = task.Monthly_EveryDay;
            int every = task.Monthly_EveryMonth;
            DateTime check = relativeTo;
            int dayInMonth = ClampDayToMonth(day, check.Month, check.Year);
            check = new DateTime(check.Year, check.Month, dayInMonth);

            // Re-clamps after every AddMonths so a wish of 31 recovers: January 31 becomes
            // February 28 in a common year, then AddMonths gives March 28, which is corrected to
            // March 31.
            while (check <= now)
            {
                check = check.AddMonths(every);
                dayInMonth = ClampDayToMonth(day, check.Month, check.Year);
                check = new DateTime(check.Year, check.Month, dayInMonth);


            }
            return check;
        }

        private static DateTime? NextExecutionDateForYear(ITaskRepeatParameter task, DateTime relativeTo, DateTime now)
        {
            int day = task.Yearly_EveryDay;
            int month = task.Yearly_EveryMonth;
            int every = task.Yearly_EveryYear;
            DateTime check = relativeTo;
            // The first candidate is the wished month and day in the start year; a February 29
            // wish gives February 28 in common years and the 29th again in leap years.
            check = new DateTime(check.Year, month, ClampDayToMonth(day, month, check.Year));
            while (check <= now)
            {
                check = check.AddYears(every);
                check = new DateTime(check.Year, check.Month, ClampDayToMonth(day, check.Month, check.Year));
            }
            return check;
        }


        /// <summary>
        /// Returns the wished day, capped at the month's last day: 31 in April gives 30.
        /// </summary>
        private static int ClampDayToMonth(int wishedDay, int month, int year)
        {
            int maxDays = gregorianCalendar.GetDaysInMonth(year, month);
            if (wishedDay > maxDays)
                return maxDays;
            return wishedDay;
        }
    }
}
