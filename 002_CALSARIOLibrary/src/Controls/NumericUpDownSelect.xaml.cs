/*
 * Lets the user pick an integer between MinValue and MaxValue with three step buttons up and three
 * down, each step size configurable. Every change of the Value dependency property reformats the
 * display text into ValueAsText, a plain property announced through INotifyPropertyChanged, then
 * raises ValueChanged. AddValue and SubstractValue either wrap around the range or clamp to its
 * ends, depending on ValueOverflow; changing MinValue or MaxValue re-clamps the current value
 * through RefreshValue. The constructor makes the control its own DataContext so its markup binds
 * to these members.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace CALSARIO.Library.Controls
{
    public partial class NumericUpDownSelect : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Seven display switches, all Visible by default and without change callbacks; nothing in
        /// this class reads them, so their effect lies only in whatever binds to them.
        /// </summary>
        public static readonly DependencyProperty VisibilityUpUpUpProperty = DependencyProperty.Register("VisibilityUpUpUp", typeof(Visibility), typeof(NumericUpDownSelect), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty VisibilityUpUpProperty = DependencyProperty.Register("VisibilityUpUp", typeof(Visibility), typeof(NumericUpDownSelect), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty VisibilityUpProperty = DependencyProperty.Register("VisibilityUp", typeof(Visibility), typeof(NumericUpDownSelect), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty VisibilityDownDownDownProperty = DependencyProperty.Register("VisibilityDownDownDown", typeof(Visibility), typeof(NumericUpDownSelect), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty VisibilityDownDownProperty = DependencyProperty.Register("VisibilityDownDown", typeof(Visibility), typeof(NumericUpDownSelect), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty VisibilityDownProperty = DependencyProperty.Register("VisibilityDown", typeof(Visibility), typeof(NumericUpDownSelect), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty VisibilityStepInfoProperty = DependencyProperty.Register("VisibilityStepInfo", typeof(Visibility), typeof(NumericUpDownSelect), new PropertyMetadata(Visibility.Visible));

        public Visibility VisibilityUpUpUp
        {
            get { return (Visibility)GetValue(VisibilityUpUpUpProperty); }
            set { SetValue(VisibilityUpUpUpProperty, value); }
        }
        public Visibility VisibilityUpUp
        {
            get { return (Visibility)GetValue(VisibilityUpUpProperty); }
            set { SetValue(VisibilityUpUpProperty, value); }
        }
        public Visibility VisibilityUp
        {
            get { return (Visibility)GetValue(VisibilityUpProperty); }
            set { SetValue(VisibilityUpProperty, value); }
        }
        public Visibility VisibilityDownDownDown
        {
            get { return (Visibility)GetValue(VisibilityDownDownDownProperty); }
            set { SetValue(VisibilityDownDownDownProperty, value); }
        }
        public Visibility VisibilityDownDown
        {
            get { return (Visibility)GetValue(VisibilityDownDownProperty); }
            set { SetValue(VisibilityDownDownProperty, value); }
        }
        public Visibility VisibilityDown
        {
            get { return (Visibility)GetValue(VisibilityDownProperty); }
            set { SetValue(VisibilityDownProperty, value); }
        }
        public Visibility VisibilityStepInfo
        {
            get { return (Visibility)GetValue(VisibilityStepInfoProperty); }
            set { SetValue(VisibilityStepInfoProperty, value); }
        }

        /// <summary>
        /// Has no change callback, so a new converter only shows once Value or StringFormatValue
        /// changes.
        /// </summary>
        public static readonly DependencyProperty ValueConverterProperty = 
            DependencyProperty.Register("ValueConverter", typeof(IValueConverter), typeof(NumericUpDownSelect), 
            new PropertyMetadata(null));

        /// <summary>
        /// Changing the format refreshes the text at once, but raises no ValueChanged, since Value
        /// itself is unchanged.
        /// </summary>
        public static readonly DependencyProperty StringFormatValueProperty =
            DependencyProperty.Register("StringFormatValue", typeof(string), typeof(NumericUpDownSelect),
            new PropertyMetadata(null, new PropertyChangedCallback
                (
                    delegate(DependencyObject sender, DependencyPropertyChangedEventArgs args)
                    { 
                        // Refresh
                        var dep = (sender as NumericUpDownSelect);
                        ShowValue(dep, dep.Value);
                    }
                )));

        public string StringFormatValue
        {
            get { return (string)GetValue(StringFormatValueProperty); }
            set { SetValue(StringFormatValueProperty, value); }
        }

        public IValueConverter ValueConverter
        {
            get { return (IValueConverter)GetValue(ValueConverterProperty); }
            set { SetValue(ValueConverterProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty = 
            DependencyProperty.Register("Value", typeof(int), typeof(NumericUpDownSelect), 
            new PropertyMetadata(0, ValuePropertyChanged));

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event EventHandler<RoutedPropertyChangedEventArgs<int>> ValueChanged;

        /// <summary>
        /// WPF calls this only when Value actually changes, so assigning the same number neither
        /// reformats nor raises ValueChanged. The text is updated before the event fires, so
        /// handlers already see the new ValueAsText.
        /// </summary>
        private static void ValuePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDownSelect _control = sender as NumericUpDownSelect;
            var value = (int)e.NewValue;
            ShowValue(_control, value);
            if (_control.ValueChanged != null)
            {
                _control.ValueChanged(_control, new RoutedPropertyChangedEventArgs<int>(e.OldValue != null ? (int)e.OldValue : 0, value));
            }
        }

        /// <summary>
        /// Display precedence: a non-empty StringFormatValue wins, else ValueConverter, else plain
        /// ToString. The converter gets string as target type, a null parameter and the current UI
        /// culture.
        /// </summary>
        private static void ShowValue(NumericUpDownSelect _control, int value)
        {
            if (string.IsNullOrEmpty(_control.StringFormatValue))
            {
                if (_control.ValueConverter == null)
                {
                    _control.ValueAsText = value.ToString();
                }
                else
                {
                    _control.ValueAsText = _control.ValueConverter.Convert(value, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture).ToString();
                }
            }
            else
            {
                try
                {
                    // The format is spliced into a composite format item, so StringFormatValue
                    // "D2" turns 5 into "05"; a format that string.Format rejects lands in the
                    // catch and leaves the text empty.
                    _control.ValueAsText = string.Format("{0:" + _control.StringFormatValue + "}", value);
                }
                catch
                {
                    _control.ValueAsText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Starts at "0" to match Value's default of 0, because the change callback does not run
        /// for the default.
        /// </summary>
        private string valueAsText = "0";

        public string ValueAsText
        {
            get { return this.valueAsText; }
            // Notifies on every set, even with an unchanged string.
            set { this.valueAsText = value; this.NotifyPropertyChanged("ValueAsText"); }
        }

        public static readonly DependencyProperty SubValueProperty = 
            DependencyProperty.Register("SubValue", typeof(string), typeof(NumericUpDownSelect), 
            new PropertyMetadata(string.Empty));

        public string SubValue
        {
            get { return (string)GetValue(SubValueProperty); }
            set { SetValue(SubValueProperty, value); }
        }

        /// <summary>
        /// Default 1; every change calls RefreshValue, which may move Value and so raise
        /// ValueChanged.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = 
            DependencyProperty.Register("MinValue", typeof(int), typeof(NumericUpDownSelect), 
            new PropertyMetadata(1, 
                new PropertyChangedCallback(
                    delegate(DependencyObject sender, DependencyPropertyChangedEventArgs eargs)
                    {
                        (sender as NumericUpDownSelect).RefreshValue();
                    }
                )));

        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Default 9, giving the default range 1..9; like MinValue, changes re-clamp Value.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int), typeof(NumericUpDownSelect),
            new PropertyMetadata(9,
                new PropertyChangedCallback(
                    delegate(DependencyObject sender, DependencyPropertyChangedEventArgs eargs)
                    {
                        (sender as NumericUpDownSelect).RefreshValue();
                    }
                )));

        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// True makes steps past either end wrap round the range; false clamps them to MinValue or
        /// MaxValue.
        /// </summary>
        public static readonly DependencyProperty ValueOverflowProperty = 
            DependencyProperty.Register("ValueOverflow", typeof(bool), typeof(NumericUpDownSelect), 
            new PropertyMetadata(true));

        public bool ValueOverflow
        {
            get { return (bool)GetValue(ValueOverflowProperty); }
            set { SetValue(ValueOverflowProperty, value); }
        }

        /// <summary>
        /// Default step sizes are 1, 5 and 10 for small, normal and big.
        /// </summary>
        public static readonly DependencyProperty StepSmallProperty = 
            DependencyProperty.Register("StepSmall", typeof(int), typeof(NumericUpDownSelect), 
            new PropertyMetadata(1));

        public int StepSmall
        {
            get { return (int)GetValue(StepSmallProperty); }
            set { SetValue(StepSmallProperty, value); }
        }

        public static readonly DependencyProperty StepNormalProperty = 
            DependencyProperty.Register("StepNormal", typeof(int), typeof(NumericUpDownSelect), 
            new PropertyMetadata(5));

        public int StepNormal
        {
            get { return (int)GetValue(StepNormalProperty); }
            set { SetValue(StepNormalProperty, value); }
        }

        public static readonly DependencyProperty StepBigProperty = 
            DependencyProperty.Register("StepBig", typeof(int), typeof(NumericUpDownSelect), 
            new PropertyMetadata(10));

        public int StepBig
        {
            get { return (int)GetValue(StepBigProperty); }
            set { SetValue(StepBigProperty, value); }
        }

        /// <summary>
        /// The up handlers add StepBig, StepNormal and StepSmall in that order; Button_Click_3 to
        /// _5 mirror them with StepSmall, StepNormal and StepBig on the down side.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.AddValue(this.StepBig);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.AddValue(this.StepNormal);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            this.AddValue(this.StepSmall);
        }

        /// <summary>
        /// A step of 0 never wraps, because both methods wrap only for a non-zero step, so an
        /// out-of-range Value is clamped: AddValue(0) pulls it down to MaxValue, then
        /// SubstractValue(0) lifts it to MinValue. The order matters when MaxValue is below
        /// MinValue: with Min 5, Max 2 and Value 3 the first call gives 2 and the second 5, so
        /// MinValue wins.
        /// </summary>
        public void RefreshValue()
        {
            AddValue(0);
            SubstractValue(0);
        }

        /// <summary>
        /// How many values lie in MinValue..MaxValue, the step a wrap takes; at least 1, so an
        /// empty range neither hangs nor divides by zero.
        /// </summary>
        private int RangeLength
        {
            // With the defaults 1 and 9 this is 9; with MaxValue below MinValue it is 1.
            get { return Math.Max(1, this.MaxValue - this.MinValue + 1); }
        }

        /// <summary>
        /// Only the upper bound is checked here; a sum not above MaxValue is stored directly.
        /// </summary>
        public void AddValue(int value)
        {
            if (this.Value + value > this.MaxValue)
            {
                if (this.ValueOverflow && value != 0)
                {
                    // Wraps by the offset from MinValue modulo the range length: with range 1..9,
                    // Value 8 and step 5, (13 - 1) % 9 = 3, giving 4, the same as counting 9, 1,
                    // 2, 3, 4.
                    int _newValue = this.MinValue + (this.Value + value - this.MinValue) % this.RangeLength;

                    if (_newValue < this.MinValue)
                    {
                        _newValue = this.MinValue;
                    }

                    this.Value = _newValue;
                }
                else
                {
                    // Reached without overflow or with a zero step, as from RefreshValue.
                    this.Value = this.MaxValue;
                }
            }
            else
            {
                this.Value += value;
            }
        }

        /// <summary>
        /// Mirrors AddValue for the lower bound; a difference not below MinValue is stored
        /// directly.
        /// </summary>
        public void SubstractValue(int value)
        {
            if (this.Value - value < this.MinValue)
            {
                if (this.ValueOverflow && value != 0)
                {
                    int _newValue = this.Value - value;

                    // Adds whole range lengths until the result is back in range: with range 1..9,
                    // Value 2 and step 5, -3 becomes 6, as counting down 1, 9, 8, 7, 6. A large
                    // step loops once per range length.
                    while (_newValue < this.MinValue)
                    {
                        _newValue += this.RangeLength;
                    }

                    this.Value = _newValue;
                }
                else
                {
                    this.Value = this.MinValue;
                }
            }
            else
            {
                this.Value -= value;
            }
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            this.SubstractValue(this.StepSmall);
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            this.SubstractValue(this.StepNormal);
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            this.SubstractValue(this.StepBig);
        }

        public NumericUpDownSelect()
        {
            InitializeComponent();
            // Making the control its own DataContext lets its markup bind to ValueAsText and the
            // other members without a source, but it also replaces any DataContext inherited from
            // the parent, so a binding the host sets on this control's properties without an
            // explicit source resolves against the control itself.
            this.DataContext = this;
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != this.PropertyChanged)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
