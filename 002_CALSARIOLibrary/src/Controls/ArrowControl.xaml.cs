/*
 * Shows one of eight arrow elements declared in the control's markup, chosen by the ArrowDirection
 * dependency property. Setting the property runs a callback that collapses every arrow and makes
 * only the matching one visible. The static TrendDirection maps a numeric factor onto five of
 * these directions, from Down through Right to Up, so a caller can feed its result into
 * ArrowDirection.
 */
using System.Windows;
using System.Windows.Controls;

namespace CALSARIO.Library.Controls
{
    public partial class ArrowControl : UserControl
    {
        /// <summary>
        /// Defaults to Right; the change callback does not run for the default value, so until the
        /// first change the arrows keep whatever visibility the markup gives them.
        /// </summary>
        public static readonly DependencyProperty ArrowDirectionProperty = DependencyProperty.Register("ArrowDirection", typeof(ArrowDirection), typeof(ArrowControl), new PropertyMetadata(ArrowDirection.Right, ArrowDirectionChanged));

        public ArrowDirection ArrowDirection
        {
            get { return (ArrowDirection)GetValue(ArrowDirectionProperty); }
            set { SetValue(ArrowDirectionProperty, value); }
        }

        /// <summary>
        /// Collapsing all eight first keeps at most one arrow visible; a value matching no case
        /// leaves them all collapsed. Enum and element names differ for diagonals, e.g. DownRight
        /// shows ArrowRightDown and UpLeft shows ArrowLeftUp.
        /// </summary>
        private static void ArrowDirectionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var value = (ArrowDirection)e.NewValue;
            var arrowControl = sender as ArrowControl;

            // Hide All
            arrowControl.ArrowUp.Visibility = arrowControl.ArrowUpRight.Visibility = arrowControl.ArrowRight.Visibility = arrowControl.ArrowRightDown.Visibility = arrowControl.ArrowDown.Visibility = arrowControl.ArrowDownLeft.Visibility = arrowControl.ArrowLeft.Visibility = arrowControl.ArrowLeftUp.Visibility = Visibility.Collapsed;
            switch (value)
            {
                case ArrowDirection.Up:
                    arrowControl.ArrowUp.Visibility = Visibility.Visible;
                    break;
                case ArrowDirection.UpRight:
                    arrowControl.ArrowUpRight.Visibility = Visibility.Visible;
                    break;
                case ArrowDirection.Right:
                    arrowControl.ArrowRight.Visibility = Visibility.Visible;
                    break;
                case ArrowDirection.DownRight:
                    arrowControl.ArrowRightDown.Visibility = Visibility.Visible;
                    break;
                case ArrowDirection.Down:
                    arrowControl.ArrowDown.Visibility = Visibility.Visible;
                    break;
                case ArrowDirection.DownLeft:
                    arrowControl.ArrowDownLeft.Visibility = Visibility.Visible;
                    break;
                case ArrowDirection.Left:
                    arrowControl.ArrowLeft.Visibility = Visibility.Visible;
                    break;
                case ArrowDirection.UpLeft:
                    arrowControl.ArrowLeftUp.Visibility = Visibility.Visible;
                    break;
            }
        }


        public ArrowControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bands: below -0.7 Down, below -0.3 DownRight, below 0.3 Right, below 0.7 UpRight,
        /// otherwise Up; e.g. 0.5 gives UpRight and exactly -0.3 gives Right. NaN fails every
        /// comparison and falls through to Up.
        /// </summary>
        public static ArrowDirection TrendDirection(double factor)
        {
            if (factor < -0.7)
            {
                return ArrowDirection.Down;
            }
            if (factor < -0.3)
            {
                return ArrowDirection.DownRight;
            }
            if (factor < 0.3)
            {
                return ArrowDirection.Right;
            }
            if (factor < 0.7)
            {
                return ArrowDirection.UpRight;
            }
            
            return ArrowDirection.Up;
        }


    }
}
