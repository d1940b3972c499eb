/*
 * Wraps a calendar control in a user control that exposes its date as the SelectedDateTime
 * dependency property and offers buttons that move the date by a month or a year. A flag keeps the
 * two-way sync between the property and the calendar from looping.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Bewise.Phone;

namespace CALSARIO.Library.Controls
{
    public partial class MonthSelect : UserControl
    {
        /// <summary>
        /// The default DateTime.Now is read once, when the property is registered, not once per
        /// instance.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTimeProperty = DependencyProperty.Register(
            "SelectedDateTime", typeof (DateTime), typeof (MonthSelect), new PropertyMetadata(DateTime.Now));

        /// <summary>
        /// True only while a calendar change is being copied into the property.
        /// </summary>
        private bool isInSelect = false;
        
        public MonthSelect()
        {
            InitializeComponent();
            // Null if the first child of LayoutRoot is not a Calendar.
            Calendar = LayoutRoot.Children[0] as Bewise.Phone.Calendar;
        }

        private Calendar Calendar { get; set; }
        
        public DateTime SelectedDateTime
        {
            get { return (DateTime)GetValue(SelectedDateTimeProperty); }
            set
            {
                SetValue(SelectedDateTimeProperty, value);
                if (isInSelect == false)
                {
                    Calendar.SelectedDate = value;
                }
            }
        }

        
        /// <summary>
        /// Setting the guard first makes the setter skip writing the same date back to the
        /// calendar.
        /// </summary>
        private void calendar_OnSelectedDateChanged(object sender, EventArgs e)
        {
            isInSelect = true;
            SelectedDateTime = Calendar.SelectedDate;
            isInSelect = false;
        }

        private void NextYearButton_Click(object sender, RoutedEventArgs e)
        {
            // AddMonths clamps the day to the target month's length, so 29 Feb moved by 12 months
            // becomes 28 Feb.
            Calendar.SelectedDate = Calendar.SelectedDate.AddMonths(12);
        }

        private void PreviousYearButton_Click(object sender, RoutedEventArgs e)
        {
            Calendar.SelectedDate = Calendar.SelectedDate.AddMonths(-12);
        }

        private void NextMonthButton_Click(object sender, RoutedEventArgs e)
        {
            Calendar.SelectedDate = Calendar.SelectedDate.AddMonths(1);
        }

        private void PreviousMonthButton_Click(object sender, RoutedEventArgs e)
        {
            Calendar.SelectedDate = Calendar.SelectedDate.AddMonths(-1);
        }

       
        
    }
}
