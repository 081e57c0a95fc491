/*
 * Inverts a boolean for WPF bindings in both directions. Convert treats null or any non-boolean
 * value as false and so returns true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace VisualVELRALIX.Views
{
    public sealed class NotBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool val = false;
            if (value is bool)
                val = (bool)value;
            else if (value is bool?)
                val = ((bool?)value).GetValueOrDefault();

            return !val;
        }

        /// <summary>
        /// Any value that is not a bool, including null, converts back to true.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool val = false;

            if (value is bool)
                val = (bool)value;

            return !val;
        }
    }
}
