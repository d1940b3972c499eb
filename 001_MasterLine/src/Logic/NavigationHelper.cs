/*
 * Returns the page currently shown in the app's root frame, or null when that content is not a
 * PhoneApplicationPage, optionally cast to a requested type.
 */
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows;

namespace Master_Line.Logic
{
	public class NavigationHelper
	{
		public static PhoneApplicationPage CurrentPage()
		{
			return ((App)Application.Current).RootFrame.Content as PhoneApplicationPage;
		}

		public static T CurrentPageAndCast<T>() where T:class
		{
			return CurrentPage() as T;
		}
	}
}
