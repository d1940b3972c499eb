/*
 * Hour and minute picker: HourControl and MinuteControl feed SelectedTime, the SelectedTime setter
 * pushes values back into them, and TimeChanged reports each change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace CALSARIO.Library.Controls
{
   public partial class TimeSelect : UserControl
   {

       /// <summary>
       /// This default is computed once, when the type initializes, from the current hour and
       /// minute at that moment, and not for each instance.
       /// </summary>
       public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register("SelectedTime", typeof(TimeSpan), typeof(TimeSelect), new PropertyMetadata(new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0)));
       public TimeSpan SelectedTime
       {
          get { return (TimeSpan)GetValue(SelectedTimeProperty); }
          // Setting the property from code also updates both pickers; bindings that set the
          // dependency property directly skip that update.
          set { SetValue(SelectedTimeProperty, value); HourControl.Value = value.Hours; MinuteControl.Value = value.Minutes; }
       }

       public event EventHandler<RoutedPropertyChangedEventArgs<TimeSpan>> TimeChanged;

      public TimeSelect()
      {
         InitializeComponent();
         // The control is its own data context, so its XAML can bind to its own properties.
         this.DataContext = this;
      }

      private void ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
      {
          var oldTime = this.SelectedTime;
          this.SelectedTime = new TimeSpan(HourControl.Value, MinuteControl.Value, 0);
          if (this.TimeChanged != null)
              this.TimeChanged(this, new RoutedPropertyChangedEventArgs<TimeSpan>(oldTime, this.SelectedTime));
      }
   }
}
