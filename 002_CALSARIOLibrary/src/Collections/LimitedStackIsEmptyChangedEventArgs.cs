/*
 * Event data holding one IsEmpty flag, set once in the constructor and read-only afterwards.
 */
using System;

namespace CALSARIO.Library.Collections
{
    public class LimitedStackIsEmptyChangedEventArgs : EventArgs
    {
        public LimitedStackIsEmptyChangedEventArgs(bool isEmpty)
        {
            IsEmpty = isEmpty;
        }

        public bool IsEmpty { get; private set; }
    }
}
