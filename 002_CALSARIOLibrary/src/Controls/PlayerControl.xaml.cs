/*
 * Horizontal drag slider: a finger marker named FingerPosition follows horizontal drags and is
 * clamped between 0 and the control width minus 50. SizeChanged records the current width and
 * re-clamps the marker. Drag start and drag completion toggle a flag, so only deltas that arrive
 * during a drag move the marker.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace CALSARIO.Library.Controls
{
    public partial class PlayerControl : UserControl
    {
        public static readonly DependencyProperty CurrentPositionScaleProperty =
            DependencyProperty.Register("CurrentPositionScale",typeof (double),typeof (PlayerControl),new PropertyMetadata(1d));

        public double CurrentPositionScale {
            get { return (double) GetValue(CurrentPositionScaleProperty); }
            set { SetValue(CurrentPositionScaleProperty, value); }
        }

        public PlayerControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Taken from the latest layout size; until the first SizeChanged it is 0, and clamping
        /// then pins X to -50.
        /// </summary>
        public double ControlWidth { get; private set; }
        public double MinFingerLeft { get; private set; }
        public double MaxFingerLeft { get; private set; }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
        }

        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ControlWidth = e.NewSize.Width;
            this.ControlFingerPosition();
           
        }
        /// <summary>
        /// True only between DragStarted and DragCompleted, so stray deltas outside a drag are
        /// ignored.
        /// </summary>
        bool isInDrag = false;
        /// <summary>
        /// Clamps X to the range from 0 to ControlWidth - 50. The upper bound is checked last, so
        /// it wins when the width is under 50. For example, width 300 and X 280 gives 250.
        /// </summary>
        public void ControlFingerPosition()
        {
            if (this.FingerPosition.X < 0)
            {
                this.FingerPosition.X = 0;
            }
            if (this.FingerPosition.X >= this.ControlWidth - 50)
            {
                this.FingerPosition.X = this.ControlWidth - 50;
            }
           
        }

        private void GestureListener_DragStarted(object sender, DragStartedGestureEventArgs e)
        {
            this.isInDrag = true;
            
        }

        private void GestureListener_DragCompleted(object sender, DragCompletedGestureEventArgs e)
        {
            this.isInDrag = false;
           
        }

        private void GestureListener_DragDelta(object sender, DragDeltaGestureEventArgs e)
        {
            if (this.isInDrag)
            {
                // Each delta is added to X and clamped at once, so dragging past an edge keeps the
                // marker at that edge.
                this.FingerPosition.X += e.HorizontalChange;
                this.ControlFingerPosition();
            }
            
        }
    }
}
