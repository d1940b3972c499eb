/*
 * Helpers that find the page currently shown in the application's root frame and empty its back
 * navigation stack.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;

namespace CALSARIO.Library.Page
{
    public class CALSARIOPage
    {
        public static PhoneApplicationPage CurrentPage()
        {
            // If the root visual is not a PhoneApplicationFrame, or its content is not a
            // PhoneApplicationPage, null is returned.
            PhoneApplicationFrame rootFrame = Application.Current.RootVisual as PhoneApplicationFrame;

            if (rootFrame != null)
            {
                return rootFrame.Content as PhoneApplicationPage;
            }

            return null;
        }

        public static void ClearBackPageStack(NavigationService ns = null)
        {
            // Any exception raised while finding the page or removing entries is swallowed, so the
            // stack may be left only partly cleared.
            try
            {
                if (ns == null)
                {
                    System.Windows.Controls.Page page = CurrentPage();

                    if (page != null)
                        ns = page.NavigationService;
                }

                if (ns != null)
                {
                    // Entries are removed one at a time until none remain.
                    while (ns.BackStack.Count() > 0)
                    {
                        ns.RemoveBackEntry();
                    }
                }
            }
            catch (Exception)
            { }
        }
    }
}
