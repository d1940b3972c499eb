/*
 * Exposes the current theme brushes as static fields, read once from Application.Current.Resources
 * when the class is first touched. Each field is filled with an as cast, so a missing resource or
 * one of another type leaves it null and does not throw. It also builds PhoneAccentBrushAct, a
 * translucent copy of the accent colour.
 */
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Media;

namespace CALSARIO.Library
{
	public class PhoneResourceBrushes
	{
		/// <summary>
		/// Typed as SolidColorBrush, unlike the other fields, so callers can read its Color
		/// directly.
		/// </summary>
		public static readonly SolidColorBrush PhoneAccentBrush;

		/// <summary>
		/// Accentbrush met opacity 0.8
		/// </summary>
		public static readonly SolidColorBrush PhoneAccentBrushAct;
		public static readonly Brush PhoneBackgroundBrush;
		public static readonly Brush PhoneBorderBrush;

		public static readonly Brush PhoneChromeBrush;
		public static readonly Brush PhoneContrastBackgroundBrush;
		public static readonly Brush PhoneContrastForegroundBrush;
		/// <summary>
		/// Filled from the "PhoneDisabledBrush" key, so the field name and the resource key differ;
		/// renaming one does not rename the other.
		/// </summary>
		public static readonly Brush PhoneDisableBrush;

		public static readonly Brush PhoneForegroundBrush;
		public static readonly Brush PhoneInactiveBrush;
		public static readonly Brush PhoneInverseBackgroundBrush;
		public static readonly Brush PhoneInverseInactiveBrush;

		public static readonly Brush PhoneRadioCheckBoxBrush;
		public static readonly Brush PhoneRadioCheckBoxCheckBrush;
		public static readonly Brush PhoneRadioCheckBoxCheckDisabledBrush;
		/// <summary>
		/// Like PhoneDisableBrush, filled from a key spelled with "Disabled".
		/// </summary>
		public static readonly Brush PhoneRadioCheckBoxDisableBrush;
		public static readonly Brush PhoneRadioCheckBoxPressedBorderBrush;
		public static readonly Brush PhoneRadioCheckBoxPressedBrush;
		public static readonly Brush PhoneSemitransparentBrush;
		public static readonly Brush PhoneSubtleBrush;
		public static readonly Brush PhoneTextBoxBrush;
		public static readonly Brush PhoneTextBoxEditBackgroundBrush;
		public static readonly Brush PhoneTextBoxEditBorderBrush;
		public static readonly Brush PhoneTextBoxForegroundBrush;
		public static readonly Brush PhoneTextBoxReadOnlyBrush;
		public static readonly Brush PhoneTextBoxSelectionForegroundBrush;
		public static readonly Brush PhoneTextCaretBrush;

		public static readonly Brush TransparentBrush;

		/// <summary>
		/// Runs once, on first access to any static field, so Application.Current and its theme
		/// resources must already be loaded by then; values are not refreshed if the theme changes
		/// later.
		/// </summary>
		static PhoneResourceBrushes()
		{
			PhoneAccentBrush = Application.Current.Resources["PhoneAccentBrush"] as SolidColorBrush;
			PhoneBackgroundBrush = Application.Current.Resources["PhoneBackgroundBrush"] as Brush;
			PhoneBorderBrush = Application.Current.Resources["PhoneBorderBrush"] as Brush;

			PhoneChromeBrush = Application.Current.Resources["PhoneChromeBrush"] as Brush;
			PhoneContrastBackgroundBrush = Application.Current.Resources["PhoneContrastBackgroundBrush"] as Brush;
			PhoneContrastForegroundBrush = Application.Current.Resources["PhoneContrastForegroundBrush"] as Brush;
			PhoneDisableBrush = Application.Current.Resources["PhoneDisabledBrush"] as Brush;

			PhoneForegroundBrush = Application.Current.Resources["PhoneForegroundBrush"] as Brush;
			PhoneInactiveBrush = Application.Current.Resources["PhoneInactiveBrush"] as Brush;
			PhoneInverseBackgroundBrush = Application.Current.Resources["PhoneInverseBackgroundBrush"] as Brush;
			PhoneInverseInactiveBrush = Application.Current.Resources["PhoneInverseInactiveBrush"] as Brush;

			PhoneRadioCheckBoxBrush = Application.Current.Resources["PhoneRadioCheckBoxBrush"] as Brush;
			PhoneRadioCheckBoxCheckBrush = Application.Current.Resources["PhoneRadioCheckBoxCheckBrush"] as Brush;
			PhoneRadioCheckBoxCheckDisabledBrush = Application.Current.Resources["PhoneRadioCheckBoxCheckDisabledBrush"] as Brush;
			PhoneRadioCheckBoxDisableBrush = Application.Current.Resources["PhoneRadioCheckBoxDisabledBrush"] as Brush;
			PhoneRadioCheckBoxPressedBorderBrush = Application.Current.Resources["PhoneRadioCheckBoxPressedBorderBrush"] as Brush;
			PhoneRadioCheckBoxPressedBrush = Application.Current.Resources["PhoneRadioCheckBoxPressedBrush"] as Brush;
			PhoneSemitransparentBrush = Application.Current.Resources["PhoneSemitransparentBrush"] as Brush;
			PhoneSubtleBrush = Application.Current.Resources["PhoneSubtleBrush"] as Brush;
			PhoneTextBoxBrush = Application.Current.Resources["PhoneTextBoxBrush"] as Brush;
			PhoneTextBoxEditBackgroundBrush = Application.Current.Resources["PhoneTextBoxEditBackgroundBrush"] as Brush;
			PhoneTextBoxEditBorderBrush = Application.Current.Resources["PhoneTextBoxEditBorderBrush"] as Brush;
			PhoneTextBoxForegroundBrush = Application.Current.Resources["PhoneTextBoxForegroundBrush"] as Brush;
			PhoneTextBoxReadOnlyBrush = Application.Current.Resources["PhoneTextBoxReadOnlyBrush"] as Brush;
			PhoneTextBoxSelectionForegroundBrush = Application.Current.Resources["PhoneTextBoxSelectionForegroundBrush"] as Brush;
			PhoneTextCaretBrush = Application.Current.Resources["PhoneTextCaretBrush"] as Brush;

			TransparentBrush = Application.Current.Resources["TransparentBrush"] as Brush;

			// The accent resource is looked up a second time here rather than reusing
			// PhoneAccentBrush; both give the same result.
			SolidColorBrush phoneAccentBrush = Application.Current.Resources["PhoneAccentBrush"] as SolidColorBrush;
			// If the accent resource is absent or is not a SolidColorBrush, PhoneAccentBrushAct
			// stays null.
			if (phoneAccentBrush != null)
			{
				// Color is a struct, so changing c.A alters only this local copy and leaves the
				// theme's accent brush untouched.
				Color c = phoneAccentBrush.Color;
				// Alpha 200 of 255 gives an opacity of about 0.78, which the summary rounds to
				// 0.8.
				c.A = 200;
				PhoneAccentBrushAct = new SolidColorBrush(c);
			}


		}
	}
}
