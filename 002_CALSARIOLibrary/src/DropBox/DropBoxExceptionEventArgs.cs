/*
 * Empty event-argument type that carries nothing beyond what EventArgs provides.
 */
using System;

namespace CALSARIO.Library.DropBox
{
    public class DropBoxExceptionEventArgs:EventArgs
    {
        public DropBoxExceptionEventArgs()
        {
        }
    }
}
