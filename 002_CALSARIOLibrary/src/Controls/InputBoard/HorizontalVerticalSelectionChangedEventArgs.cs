/*
 * Event data that carries the Orientation chosen when a selection changes. The constructor sets
 * the value once, and it cannot change afterward.
 */
using System;

namespace CALSARIO.Library.Controls.InputBoard
{
    public class HorizontalVerticalSelectionChangedEventArgs : EventArgs
    {

        public Orientation SelectedOrientation { get; private set; }

        public HorizontalVerticalSelectionChangedEventArgs(Orientation selectedOrientation)
        {

            SelectedOrientation = selectedOrientation;
        }
    }
}
