/*
 * Shows a time span as four value-and-label pairs (days, hours, minutes, seconds), with the pairs
 * drawn by the default style for this type. Setting TimeSpanValue runs TimeSpanChanged. That
 * callback rewrites the four value strings and picks a singular or plural label for each from the
 * Language resources. It also shows the seconds pair and gives it a star-sized width only while
 * the span is under two minutes. Otherwise the seconds pair is collapsed and its width becomes
 * Auto. The other properties are plain dependency properties that the template binds to.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CALSARIO.Library.Languages;

namespace CALSARIO.Library.Controls
{
    public class TimeSpanControl : Control
    {
        /// <summary>
        /// The default brush is read from the application resources once, when the static fields
        /// are initialised, and that one instance is shared by every control. The as cast gives
        /// null when the resource is absent or is not a SolidColorBrush.
        /// </summary>
        public static readonly DependencyProperty BackgroundBrushProperty =
            DependencyProperty.Register("BackgroundBrush", typeof(SolidColorBrush), typeof(TimeSpanControl),
                                        new PropertyMetadata(Application.Current.Resources["PhoneAccentBrush"] as SolidColorBrush));
        /// <summary>
        /// Star is the width for visible seconds; it matches VisibilitySecond's Visible default,
        /// and TimeSpanChanged keeps the two in step afterwards.
        /// </summary>
        public static readonly DependencyProperty GridLengthSecondsProperty =
            DependencyProperty.Register("GridLengthSeconds", typeof(GridLength), typeof(TimeSpanControl), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));
        /// <summary>
        /// The "0" defaults and the plural label defaults match the TimeSpan.Zero default of
        /// TimeSpanValue, because the change callback does not run for a default value.
        /// </summary>
        public static readonly DependencyProperty DayValueProperty =
            DependencyProperty.Register("DayValue", typeof(string), typeof(TimeSpanControl), new PropertyMetadata("0"));
        /// <summary>
        /// Label defaults are read from the Language resources once, at type initialisation, so
        /// they keep whatever text was current at that moment.
        /// </summary>
        public static readonly DependencyProperty DayStringProperty =
            DependencyProperty.Register("DayString", typeof(string), typeof(TimeSpanControl), new PropertyMetadata(CALSARIO.Library.Languages.Language.Days));
        public static readonly DependencyProperty VisibilityDayProperty =
            DependencyProperty.Register("VisibilityDay", typeof(Visibility), typeof(TimeSpanControl), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty HourValueProperty =
            DependencyProperty.Register("HourValue", typeof(string), typeof(TimeSpanControl), new PropertyMetadata("0"));
        public static readonly DependencyProperty HourStringProperty =
            DependencyProperty.Register("HourString", typeof(string), typeof(TimeSpanControl), new PropertyMetadata(CALSARIO.Library.Languages.Language.Hours));
        public static readonly DependencyProperty VisibilityHourProperty =
            DependencyProperty.Register("VisibilityHour", typeof(Visibility), typeof(TimeSpanControl), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty MinuteValueProperty =
            DependencyProperty.Register("MinuteValue", typeof(string), typeof(TimeSpanControl), new PropertyMetadata("0"));
        public static readonly DependencyProperty MinuteStringProperty =
            DependencyProperty.Register("MinuteString", typeof(string), typeof(TimeSpanControl), new PropertyMetadata(CALSARIO.Library.Languages.Language.Minutes));
        public static readonly DependencyProperty VisibilityMinuteProperty =
            DependencyProperty.Register("VisibilityMinute", typeof(Visibility), typeof(TimeSpanControl), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty SecondValueProperty =
            DependencyProperty.Register("SecondValue", typeof(string), typeof(TimeSpanControl), new PropertyMetadata("0"));
        public static readonly DependencyProperty SecondStringProperty =
            DependencyProperty.Register("SecondString", typeof(string), typeof(TimeSpanControl), new PropertyMetadata(CALSARIO.Library.Languages.Language.Seconds));
        public static readonly DependencyProperty VisibilitySecondProperty =
            DependencyProperty.Register("VisibilitySecond", typeof(Visibility), typeof(TimeSpanControl), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Only this property has a change callback; setting it is how every value, label and the
        /// seconds visibility get updated.
        /// </summary>
        public static readonly DependencyProperty TimeSpanValueProperty =
            DependencyProperty.Register("TimeSpanValue", typeof(TimeSpan), typeof(TimeSpanControl), new PropertyMetadata(TimeSpan.Zero, TimeSpanChanged));
        /// <summary>
        /// Spans strictly below two minutes show seconds; a span of exactly 2:00 or more hides
        /// them.
        /// </summary>
        public static readonly TimeSpan TimeSpanToShowSeconds = new TimeSpan(0, 2, 0);

        public TimeSpanControl()
        {
            // Makes the control use the default style keyed to this type, which supplies the
            // template for the four pairs.
            DefaultStyleKey = typeof(TimeSpanControl);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }


        public SolidColorBrush BackgroundBrush
        {
            get { return (SolidColorBrush)GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value); }
        }

        public GridLength GridLengthSeconds
        {
            get { return (GridLength)GetValue(GridLengthSecondsProperty); }
            set { SetValue(GridLengthSecondsProperty, value); }
        }

        public string DayValue
        {
            get { return (string)GetValue(DayValueProperty); }
            set { SetValue(DayValueProperty, value); }
        }

        public string DayString
        {
            get { return (string)GetValue(DayStringProperty); }
            set { SetValue(DayStringProperty, value); }
        }

        public Visibility VisibilityDay
        {
            get { return (Visibility)GetValue(VisibilityDayProperty); }
            set { SetValue(VisibilityDayProperty, value); }
        }


        public string HourValue
        {
            get { return (string)GetValue(HourValueProperty); }
            set { SetValue(HourValueProperty, value); }
        }

        public string HourString
        {
            get { return (string)GetValue(HourStringProperty); }
            set { SetValue(HourStringProperty, value); }
        }

        public Visibility VisibilityHour
        {
            get { return (Visibility)GetValue(VisibilityHourProperty); }
            set { SetValue(VisibilityHourProperty, value); }
        }

        public string MinuteValue
        {
            get { return (string)GetValue(MinuteValueProperty); }
            set { SetValue(MinuteValueProperty, value); }
        }

        public string MinuteString
        {
            get { return (string)GetValue(MinuteStringProperty); }
            set { SetValue(MinuteStringProperty, value); }
        }

        public Visibility VisibilityMinute
        {
            get { return (Visibility)GetValue(VisibilityMinuteProperty); }
            set { SetValue(VisibilityMinuteProperty, value); }
        }


        public string SecondValue
        {
            get { return (string)GetValue(SecondValueProperty); }
            set { SetValue(SecondValueProperty, value); }
        }

        public string SecondString
        {
            get { return (string)GetValue(SecondStringProperty); }
            set { SetValue(SecondStringProperty, value); }
        }

        public Visibility VisibilitySecond
        {
            get { return (Visibility)GetValue(VisibilitySecondProperty); }
            set { SetValue(VisibilitySecondProperty, value); }
        }

        public TimeSpan TimeSpanValue
        {
            get { return (TimeSpan)GetValue(TimeSpanValueProperty); }
            set { SetValue(TimeSpanValueProperty, value); }
        }

        /// <summary>
        /// Runs on every change of TimeSpanValue. It derives each field from the span's components
        /// rather than its totals, chooses labels, then switches the seconds column. Example: 1 day
        /// 3 h 1 min 5 s gives "1", "3", "1", "5" with Day, Hours, Minute and Seconds. Because the
        /// span is not under two minutes, seconds are collapsed.
        /// </summary>
        private static void TimeSpanChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var tsc = sender as TimeSpanControl;
            var v = (TimeSpan)e.NewValue;
            // Components, not totals: 26 hours becomes Days 1 and Hours 2, and 90 seconds becomes
            // Minutes 1 and Seconds 30.
            tsc.DayValue = v.Days.ToString();
            tsc.HourValue = v.Hours.ToString();
            tsc.MinuteValue = v.Minutes.ToString();
            tsc.SecondValue = v.Seconds.ToString();
            // Singular only for exactly 1; zero, other counts and negative components such as -1
            // all take the plural text.
            tsc.DayString = v.Days == 1 ? CALSARIO.Library.Languages.Language.Day : CALSARIO.Library.Languages.Language.Days;
            tsc.HourString = v.Hours == 1 ? CALSARIO.Library.Languages.Language.Hour : CALSARIO.Library.Languages.Language.Hours;
            tsc.MinuteString = v.Minutes == 1 ? CALSARIO.Library.Languages.Language.Minute : CALSARIO.Library.Languages.Language.Minutes;
            tsc.SecondString = v.Seconds == 1 ? CALSARIO.Library.Languages.Language.Second : CALSARIO.Library.Languages.Language.Seconds;

            // 1:59 is below the threshold and shows seconds; 2:00 is not and hides them.
            if (v < TimeSpanToShowSeconds)
            {
                // Writes only on a change of state, so repeated updates within the same range
                // leave the visibility and width untouched.
                if (tsc.VisibilitySecond == Visibility.Collapsed)
                {
                    tsc.VisibilitySecond = Visibility.Visible;
                    tsc.GridLengthSeconds = new GridLength(1, GridUnitType.Star);
                }
            }
            else
            {
                if (tsc.VisibilitySecond == Visibility.Visible)
                {
                    tsc.VisibilitySecond = Visibility.Collapsed;
                    // Auto lets the collapsed seconds column shrink to nothing instead of keeping
                    // a star share of the width.
                    tsc.GridLengthSeconds = new GridLength(1, GridUnitType.Auto);
                }
            }
        }


    }
}
