/*
 * Lets the user pick a date through separate day, month and year inputs and exposes the result as
 * the SelectedDateTime dependency property. The input handlers pass the changed part into
 * ValueChanged(Source, int), which combines it with the other two current parts, clamps the day to
 * the month's length and writes a new midnight DateTime. The property-changed callback then copies
 * that date back into the day, month and year values, their text sub-values and MaxDays. It raises
 * each change through INotifyPropertyChanged and finally fires SelectedDateTimeChanged with the
 * old and new dates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Globalization;

namespace CALSARIO.Library.Controls
{
    public partial class DateTimeSelect : UserControl, INotifyPropertyChanged
    {
        private enum Source
        {
            Day,Month,Year
        }

        private GregorianCalendar gregorianCalendar;

        /// <summary>
        /// The fields are seeded with today's date so the three parts hold valid values before any
        /// input handler runs. SelectedDateTime is then set to that date at midnight.
        /// </summary>
        public DateTimeSelect()
        {
            gregorianCalendar = new GregorianCalendar();
            yearValue = DateTime.Now.Year;
            monthValue = DateTime.Now.Month;
            dayValue = DateTime.Now.Day;
            SelectedDateTime = new DateTime(yearValue, monthValue, dayValue);
            InitializeComponent();
        }

        public DateTime SelectedDateTime
        {
            get
            {
                return (DateTime)GetValue(SelectedDateTimeProperty);
            }
            set
            {
                base.SetValue(SelectedDateTimeProperty, value);
            }
        }

        public event EventHandler<RoutedPropertyChangedEventArgs<DateTime>> SelectedDateTimeChanged;

        /// <summary>
        /// The default DateTime.Now is read once, when the property is registered, and keeps its
        /// time of day. Values written by this control's own handlers always have a time of
        /// midnight.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTimeProperty = DependencyProperty.
           Register("SelectedDateTime", typeof(DateTime), typeof(DateTimeSelect), new PropertyMetadata(DateTime.Now, ValueChanged));

        /// <summary>
        /// Runs on every change of SelectedDateTime, including changes set from outside, and
        /// re-derives all display values from the new date. For 2024-02-10 it sets DayValue 10, the
        /// weekday name, MonthValue 2, the month name formatted by the current culture, YearValue
        /// 2024 and MaxDays 29.
        /// </summary>
        private static void ValueChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DateTime date = (DateTime)e.NewValue;
            DateTimeSelect dts = sender as DateTimeSelect;
            dts.DayValue = date.Day;
            dts.DaySubValue = string.Format("{0:dddd}",date);
            dts.MonthValue = date.Month;
            dts.MonthSubValue = string.Format("{0:MMMM}",date);
            dts.YearValue = date.Year;
            dts.YearSubValue = " ";
            // Computed from YearValue and MonthValue, which were just updated from the new date.
            dts.MaxDays = dts.gregorianCalendar.GetDaysInMonth(dts.YearValue, dts.MonthValue);
            // The event is raised only after all display values are updated, so handlers see
            // consistent values.
            if (dts.SelectedDateTimeChanged != null)
            {
                dts.SelectedDateTimeChanged(dts, new RoutedPropertyChangedEventArgs<DateTime>((DateTime)e.OldValue, date));
            }
        }

        /// <summary>
        /// Upper day bound; it starts at 31 and is recomputed for each selected year and month.
        /// </summary>
        private int maxDays = 31;

        public string DaySubValue
        {
            get
            {
                return daySubValue;
            }
            set
            {
                daySubValue = value;
                NotifyPropertyChanged("DaySubValue");
            }
        }

        public string MonthSubValue
        {
            get
            {
                return monthSubValue;
            }
            set
            {
                monthSubValue = value;
                NotifyPropertyChanged("MonthSubValue");
            }
        }

        public string YearSubValue
        {
            get
            {
                return yearSubValue;
            }
            set
            {
                yearSubValue = value;
                NotifyPropertyChanged("YearSubValue");
            }
        }

        public int DayValue
        {
            get
            {
                return dayValue;
            }
            set
            {
                dayValue = value;
                NotifyPropertyChanged("DayValue");
            }
        }

        public int MonthValue
        {
            get
            {
                return monthValue;
            }
            set
            {
                monthValue = value;
                NotifyPropertyChanged("MonthValue");
            }
        }

        public int YearValue
        {
            get
            {
                return yearValue;
            }
            set
            {
                yearValue = value;
                NotifyPropertyChanged("YearValue");
            }
        }

        public int MaxDays
        {
            get
            {
                return maxDays;
            }
            set
            {
                maxDays = value;
                NotifyPropertyChanged("MaxDays");
            }
        }

        private string daySubValue;
        private string monthSubValue;
        private string yearSubValue;
        private int dayValue;
        private int monthValue;
        private int yearValue;

        /// <summary>
        /// implementing the interface {@link INotifyPropertyChanged}
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each of the three input handlers passes only the part that changed, tagged with its
        /// Source.
        /// </summary>
        private void Day_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            ValueChanged(Source.Day, e.NewValue);
        }

        private void Month_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            ValueChanged(Source.Month,e.NewValue);
        }

        private void Year_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            ValueChanged(Source.Year, e.NewValue);
        }

        /// <summary>
        /// Takes the changed part from value and the other two parts from the current properties.
        /// Days past the month's end are clamped: with day 31 and the month changed to 4,
        /// GetDaysInMonth gives 30 and the date becomes the 30th. MaxDays is set here and set again
        /// by the callback from the same year and month.
        /// </summary>
        private void ValueChanged(Source source, int value)
        {
            int d = source == Source.Day ? value : this.DayValue;
            int m = source == Source.Month ? value : this.MonthValue;
            int y = source == Source.Year ? value : this.YearValue;
            int maxDays = gregorianCalendar.GetDaysInMonth(y, m);
            if (d >= maxDays)
            {
                d = maxDays;
            }
            MaxDays = maxDays;
            SelectedDateTime = new DateTime(y, m, d, 0, 0, 0);
        }
    }
}
