/*
 * User control that lets the user choose an accent colour from a ListPicker. Its markup binds to
 * the control's own HeaderText, Brushes and SelectedAccentBrush, and SelectedAccentBrush is bound
 * two-way, so a pick in the list writes back into that dependency property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls
{
	public partial class SelectAccentColorControl : UserControl
	{
		public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register("HeaderText", typeof(String), typeof(SelectAccentColorControl), new PropertyMetadata("HeaderText"));
		public static readonly DependencyProperty SelectedAccentBrushProperty = DependencyProperty.Register("SelectedAccentBrush", typeof(PhoneAccentBrushes.AccentBrushesNameTuple), typeof(SelectAccentColorControl), new PropertyMetadata(PhoneAccentBrushes.Accent));

		/// <summary>
		/// Has no change notification, so it is filled once in the constructor, before the markup
		/// binds to it.
		/// </summary>
		public PhoneAccentBrushes.AccentBrushesNameTuple[] Brushes
		{
			get;
			private set;
		}

		public string HeaderText
		{
			get
			{
				return (String)GetValue(HeaderTextProperty);
			}
			set
			{
				SetValue(HeaderTextProperty, value);
			}
		}

		public PhoneAccentBrushes.AccentBrushesNameTuple SelectedAccentBrush
		{
			get
			{
				return (PhoneAccentBrushes.AccentBrushesNameTuple)GetValue(SelectedAccentBrushProperty);
			}
			set
			{
				SetValue(SelectedAccentBrushProperty, value);
			}
		}

		// Constructor
		public SelectAccentColorControl()
		{
			// Filled before InitializeComponent so the ItemsSource binding already finds the list
			// when the markup loads.
			Brushes = PhoneAccentBrushes.AllAccentBrushes();
			InitializeComponent();
			// Binding to itself lets the markup resolve the control's own properties; values a
			// parent binds onto this control are then resolved against the control, not the
			// parent's DataContext, unless the parent binding names its own source.
			this.DataContext = this;

		}
	}
}
