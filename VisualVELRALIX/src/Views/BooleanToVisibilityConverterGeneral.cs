using System;
using System.Windows;
using System.Windows.Data;

namespace VisualVELRALIX.Views
{
    /// <summary>
    /// true gives Visible; false gives the Visibility named in the parameter ("Hidden" or
    /// "Collapsed"), Collapsed when there is none.
    /// </summary>
    public sealed class BooleanToVisibilityConverterGeneral : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool && (bool)value)
                return Visibility.Visible;

            return parameter == null ? Visibility.Collapsed : (Visibility)Enum.Parse(typeof(Visibility), parameter.ToString(), true);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
