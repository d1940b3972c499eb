/*
 * Code-behind for a user control that turns horizontal drag gestures into scaled OnAmountChange
 * events. It also turns presses on two rectangles into OnPlusTap and OnMinusTap events. The
 * private handlers are not attached in this code, so the markup loaded by InitializeComponent
 * connects them. SensibilityFactor is read on every drag delta, so changing it takes effect on the
 * next movement.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls
{
    public partial class PlusMinusOpenSliderControl : UserControl
    {
        public PlusMinusOpenSliderControl()
        {
            InitializeComponent();
        }

        #region sensibilityFactor

        public double SensibilityFactor
        {
            get
            {
                return (double)GetValue(SensibilityFactorProperty);
            }
            set
            {
                SetValue(SensibilityFactorProperty, value);
            }
        }

        /// <summary>
        /// The default of 1.0 passes the gesture's horizontal change through unscaled.
        /// </summary>
        public static readonly DependencyProperty SensibilityFactorProperty =
          DependencyProperty.Register("SensibilityFactor", typeof(double), typeof(PlusMinusOpenSliderControl), new PropertyMetadata(1.0));

        #endregion

        #region Header

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(PlusMinusOpenSliderControl), new PropertyMetadata("Sam"));

        #endregion

        private void GestureListener_DragDelta(object sender, Microsoft.Phone.Controls.DragDeltaGestureEventArgs e)
        {
            // For example, HorizontalChange 12 with SensibilityFactor 0.5 reports 6. A leftward
            // drag gives a negative value, and a factor of 0 always reports 0.
            double changeX = e.HorizontalChange * SensibilityFactor;

            // The event is raised only when someone has subscribed. Each drag delta produces one
            // event.
            if (OnAmountChange != null)
            {
                OnAmountChange(this, new PlusMinusOpenSilderControlEventArgs(changeX));
            }
        }

        #region OnAmountChange

        public event EventHandler<PlusMinusOpenSilderControlEventArgs> OnAmountChange;

        #endregion

        #region OnMinusTap

        public event EventHandler OnMinusTap;

        #endregion

        #region OnPlusTap

        public event EventHandler OnPlusTap;

        #endregion

        /// <summary>
        /// Raises OnPlusTap; the markup decides which rectangle uses this handler.
        /// </summary>
        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (OnPlusTap != null)
            {
                OnPlusTap(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises OnMinusTap for the other rectangle wired in the markup.
        /// </summary>
        private void Rectangle_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (OnMinusTap != null)
            {
                OnMinusTap(this, EventArgs.Empty);
            }
        }
    }
}
