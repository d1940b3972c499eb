// Stand-in for Bewise's Windows Phone Calendar control, written from its callers: it keeps the
// selected date and raises SelectedDateChanged when it changes.
using System;
using System.Windows.Controls;

namespace Bewise.Phone
{
    public class Calendar : Control
    {
        private DateTime selectedDate = DateTime.Today;

        public event EventHandler SelectedDateChanged;

        public DateTime SelectedDate
        {
            get { return selectedDate; }
            set
            {
                if (selectedDate == value) return;
                selectedDate = value;
                var h = SelectedDateChanged;
                if (h != null) h(this, EventArgs.Empty);
            }
        }
    }
}
