// Stand-in for the Microsoft Advertising SDK's AdControl: an ad service is not rebuilt; the control
// keeps its ids and shows nothing.
using System.Windows.Controls;

namespace Microsoft.Advertising.Mobile.UI
{
    public class AdControl : Control
    {
        public string ApplicationId { get; set; }
        public string AdUnitId { get; set; }
    }
}
