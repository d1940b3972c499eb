/*
 * Code-behind for a user control whose markup is a single empty, named StackPanel; the constructor
 * only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;
using System.Windows.Controls.Primitives;

namespace CALSARIO.Library
{
	public partial class PhoneResourceTests : UserControl
	{
		public PhoneResourceTests()
		{
			InitializeComponent();
		}
	}
}
