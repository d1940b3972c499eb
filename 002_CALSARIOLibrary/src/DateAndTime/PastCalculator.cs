using System.Windows;
using CALSARIO.Library.Localization;

namespace CALSARIO.Library.DateAndTime
{
    public class PastCalculator
    {
        public PastCalculator()
        {
        }
    }
}
