/*
 * Hides a bound element when the value is a decimal zero or is not a decimal at all, null
 * included, and shows it for any other decimal.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CALSARIO.Library.Converters
{
	public class DecimalNullToVisiabilityConverter : IValueConverter
	{
		#region Implementation of IValueConverter

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is decimal)
			{
				var val = (decimal)value;
				if (val == 0)
					return Visibility.Collapsed;
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}

		/// <summary>
		/// The conversion is one-way, so only one-way bindings can use it.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
