/*
 * Date and time picker control in which the SelectedDateTime dependency property holds the value,
 * while separate Day, Month, Year, Hours and Minutes properties are exposed for binding through
 * INotifyPropertyChanged. Setting a part property stores it and calls the instance ValueChanged,
 * which rebuilds a DateTime from the parts and assigns SelectedDateTime. That assignment runs the
 * static ValueChanged callback, which refreshes every part, the name labels and MaxDays, then
 * raises SelectedDateTimeChanged. Seconds are dropped on every path.
 */
using System;


using System.Globalization;



using System.Windows;

using System.Windows.Controls;


using System.Windows.Ink;



using System.Windows.Media.Animation;

using System.ComponentModel;



namespace CALSARIO.Library.Controls

{
    public partial class ComplexDateTimeSelect : UserControl, INotifyPropertyChanged

    {

        /// <summary>
        /// One calendar shared by all instances, used only to get month lengths.
        /// </summary>
        private static readonly GregorianCalendar gregorianCalendar;



        public static readonly DependencyProperty SelectedDateTimeProperty;



        public event EventHandler<RoutedPropertyChangedEventArgs<DateTime>> SelectedDateTimeChanged;



        public DateTime SelectedDateTime

        {

            get { return (DateTime)GetValue(SelectedDateTimeProperty); }

            set { SetValue(SelectedDateTimeProperty, value); }

        }



        private static void ValueChanged(object sender, DependencyPropertyChangedEventArgs e)

        {

            var newValue = (DateTime)e.NewValue;

            var _this = sender as ComplexDateTimeSelect;

            // all fields first, so each setter below builds the whole new date

            _this.day = newValue.Day;
            _this.month = newValue.Month;
            _this.year = newValue.Year;
            _this.hours = newValue.Hour;
            _this.minutes = newValue.Minute;

            // Each setter here re-enters the instance ValueChanged, which rebuilds the identical
            // DateTime; the property value is then unchanged, so this callback is not raised again
            // and the re-entry stops after one step.
            _this.Day = newValue.Day;

            // "dddd" and "MMMM" give the full weekday and month names in the current culture.
            _this.DaySubvalue = string.Format("{0:dddd}", newValue);



            _this.Month = newValue.Month;

            _this.MonthSubvalue = string.Format("{0:MMMM}", newValue);

            _this.Year = newValue.Year;



            _this.YearSubvalue = " ";



            _this.Hours = newValue.Hour;

            _this.Minutes = newValue.Minute;



            // For example February 2024 gives 29, which limits the day selector.
            _this.MaxDays = gregorianCalendar.GetDaysInMonth(_this.Year, _this.Month);



            if (_this.SelectedDateTimeChanged != null)

            {

                _this.SelectedDateTimeChanged(_this, new RoutedPropertyChangedEventArgs<DateTime>((DateTime)e.OldValue, newValue));

            }

        }



        static ComplexDateTimeSelect()

        {

            gregorianCalendar = new GregorianCalendar();

            // The DateTime.Now default is evaluated once, when the type is first initialised.
            SelectedDateTimeProperty = DependencyProperty.Register("SelectedDateTime", typeof(DateTime), typeof(ComplexDateTimeSelect), new PropertyMetadata(DateTime.Now, ValueChanged));

        }





        public ComplexDateTimeSelect()

        {

            // Now is read once so all parts come from the same instant; because this seconds-free
            // value normally differs from the registration default, the change callback runs and
            // fills the labels and MaxDays before InitializeComponent.
            var now = DateTime.Now;

            day = now.Day;

            month = now.Month;

            year = now.Year;

            minutes = now.Minute;

            hours = now.Hour;

            SelectedDateTime = new DateTime(year, month, day, hours, minutes, 0);

            

            InitializeComponent();

        }



        /// <summary>

        /// Source of changed value

        /// </summary>

        private enum Source

        {

            Day,

            Month,

            Year,

            Hour,

            Minute

        }



        /// <summary>
        /// Merges one changed part with the current values of the others and clamps the day to the
        /// target month. Example: Month set to 2 in 2023 while Day is 31 gives maxDays 28, so the
        /// result is 28 February. No range check is made, so a month outside 1–12 or an hour
        /// outside 0–23 throws from GetDaysInMonth or the DateTime constructor.
        /// </summary>
        private void ValueChanged(Source source, int value)

        {

            var newDay = source == Source.Day ? value : this.Day;

            var newMonth = source == Source.Month ? value : this.Month;

            var newYear = source == Source.Year ? value : this.Year;

            var newHour = source == Source.Hour ? value : this.Hours;

            var newMinute = source == Source.Minute ? value : this.Minutes;





            var maxDays = gregorianCalendar.GetDaysInMonth(newYear, newMonth);



            if (newDay >= maxDays)

            {

                newDay = maxDays;

            }



            // Published even when the clamped date equals the current one and no callback follows,
            // so a bound day range still gets the new limit.
            MaxDays = maxDays;



            SelectedDateTime = new DateTime(newYear, newMonth, newDay, newHour, newMinute, 0);

        }



        private int day;



        public int Day

        {

            get { return day; }

            set

            {

                // The field may be overwritten during the next call: setting 31 in February 2023
                // clamps the date, the callback writes 28 back, and Day reads 28 by the time it is
                // notified.
                day = value;

                ValueChanged(Source.Day, value);

                NotifyPropertyChanged("Day");

            }

        }



        private string daySubvalue;

        public string DaySubvalue

        {

            get { return daySubvalue; }

            set

            {

                daySubvalue = value;

                NotifyPropertyChanged("DaySubvalue");

            }

        }



        private int month;

        public int Month

        {

            get { return month; }

            set

            {

                month = value;

                ValueChanged(Source.Month, value);

                NotifyPropertyChanged("Month");

            }

        }



        private string monthSubvalue;

        public string MonthSubvalue

        {

            get { return monthSubvalue; }

            set

            {

                monthSubvalue = value;

                NotifyPropertyChanged("MonthSubvalue");

            }

        }



        private int year;

        public int Year

        {

            get { return year; }

            set

            {

                year = value;

                ValueChanged(Source.Year, value);

                NotifyPropertyChanged("Year");

            }

        }



        private string yearSubvalue = string.Empty;

        public string YearSubvalue

        {

            get { return yearSubvalue; }

            set

            {

                yearSubvalue = value;

                NotifyPropertyChanged("YearSubvalue");

            }

        }



        private int minutes;

        public int Minutes

        {

            get { return minutes; }

            set

            {

                minutes = value;

                ValueChanged(Source.Minute, value);

                NotifyPropertyChanged("Minutes");

            }

        }



        private int hours;

        public int Hours

        {

            get { return hours; }

            set

            {

                hours = value;

                ValueChanged(Source.Hour, value);

                NotifyPropertyChanged("Hours");

            }

        }



        /// <summary>
        /// Starts at the largest month length until the first date is applied.
        /// </summary>
        private int maxDays = 31;

        public int MaxDays

        {

            get { return maxDays; }

            set

            {

                maxDays = value;

                NotifyPropertyChanged("MaxDays");

            }

        }



        private void NotifyPropertyChanged(string propertyName)

        {

            // Copying the handler first means a handler removed between the check and the call
            // cannot cause a null invocation.
            var eh = PropertyChanged;

            if (eh != null)

            {

                eh(this, new PropertyChangedEventArgs(propertyName));

            }

        }



        public event PropertyChangedEventHandler PropertyChanged;

    }

}
