/*
 * Event data that carries a read-only amount, DeltaChange, which is fixed when the arguments are
 * created.
 */
using System;

namespace CALSARIO.Library.Controls
{
    public class PlusMinusOpenSilderControlEventArgs : EventArgs
    {
        public double DeltaChange { get; private set; }

        public PlusMinusOpenSilderControlEventArgs(double deltaChange)
        {
            DeltaChange = deltaChange;
        }
    }
}
