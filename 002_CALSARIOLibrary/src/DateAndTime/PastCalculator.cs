/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.Windows;

namespace CALSARIO.Library.DateAndTime
{
    public class PastCalculator
    {
        public PastCalculator()
        {
        }
    }
}
