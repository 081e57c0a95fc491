/*
 * Binding converter that turns a decimal into text with a "$ " prefix, formatted by
 * Ambiente.DecimalToString.
 */
using System;
using System.Windows.Data;
using VisualVELRALIX.Infrastructure.Environment;

namespace VisualVELRALIX.Views
{
    /// <summary>
    /// Convierte un valor decimal en su representacion monetaria
    /// </summary>
    public class DecimalToMoneyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is decimal)
            {
                string texto = "$ " + Ambiente.DecimalToString((decimal)value);
                return texto;
            }
            else return "$ 0,00";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only display is supported; edits sent back get null.
            return null;
        }
    }
}
