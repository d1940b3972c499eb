// Stand-in for Bewise's Windows Phone Calendar control, written from its callers: it shows the month
// of the selected date with one button a day (the selected day in brackets), keeps the selected date
// and raises SelectedDateChanged when it changes.
using System;
using System.Windows.Controls;

namespace Bewise.Phone
{
    public class Calendar : ContentControl
    {
        private DateTime selectedDate = DateTime.Today;

        public event EventHandler SelectedDateChanged;

        public Calendar()
        {
            Show();
        }

        public DateTime SelectedDate
        {
            get { return selectedDate; }
            set
            {
                if (selectedDate == value) return;
                selectedDate = value;
                Show();
                var h = SelectedDateChanged;
                if (h != null) h(this, EventArgs.Empty);
            }
        }

        private void Show()
        {
            var days = new StackPanel { Orientation = Orientation.Horizontal };
            for (int d = 1; d <= DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month); d++)
            {
                var day = selectedDate.AddDays(d - selectedDate.Day);
                var button = new Button { Content = d == selectedDate.Day ? "[" + d + "]" : d.ToString() };
                button.Click += (s, e) => SelectedDate = day;
                days.Children.Add(button);
            }
            var month = new StackPanel();
            month.Children.Add(new TextBlock { Name = "MonthHeader", Text = selectedDate.ToString("MMMM yyyy") });
            month.Children.Add(days);
            Content = month;
        }
    }
}
