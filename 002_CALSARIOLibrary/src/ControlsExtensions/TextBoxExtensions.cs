using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CALSARIO.Library.ControlsExtensions
{
	public static class TextBoxExtensions
	{
		public static readonly DependencyProperty UnfocusOnEnterProperty =
			DependencyProperty.RegisterAttached("UnfocusOnEnter",
				typeof (bool),
				typeof (TextBoxExtensions),
				new PropertyMetadata(false, (sender,e)=>UnfocusOnEnterPropertyChanged(sender,e)));
			//We register a function that is triggered when attached
			//to a textbox is changed
			//In this case when the value is true, we set the event and when
			//it is false, we remove the event (so if we bind its value
			//to something, we can conditionally set it
			private static void UnfocusOnEnterPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{
				if (!(bool)e.NewValue)
					(sender as TextBox).KeyDown -= UnfocusOnKeyEnter;
				else
					(sender as TextBox).KeyDown += UnfocusOnKeyEnter;
			}

			private static void UnfocusOnKeyEnter(object sender, KeyEventArgs e)
			{
				if (e.Key != Key.Enter)
					return;
				var textBox = (sender as TextBox);
				var parent = textBox.Parent as FrameworkElement;
				while (parent != null && !(parent is Control))
					parent = parent.Parent as FrameworkElement;
				if (parent != null)
					((Control)parent).Focus();
				
			}

			//These two are helper functions that are used to attach
			//the property to a textbox, and to retrieve its value.
			public static void SetUnfocusOnEnter(TextBox textBox, bool parameter)
			{
				textBox.SetValue(UnfocusOnEnterProperty, parameter);
			}

			public static bool GetUnfocusOnEnter(TextBox textBox)
			{
				return (bool)textBox.GetValue(UnfocusOnEnterProperty);
			}
	}
}
