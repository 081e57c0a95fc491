/*
 * Fills the label named lblValor in each chart column's template with that column's value once the
 * column has loaded, and writes whole values without decimals.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Interactivity;

namespace VisualVELRALIX.Infrastructure.Behavior
{
    class DataPointBehavior : Behavior<ColumnDataPoint>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            ControlTemplate template = AssociatedObject.Template;
            Label label = (Label)template.FindName("lblValor", AssociatedObject);

            // The cast through object needs the dependent value to be a boxed double; any other
            // type throws here.
            double value = (double)(object)AssociatedObject.ActualDependentValue;
            // Whole values drop the decimals, so 12.0 shows as "12" and 0 as "0", while 12.5 shows
            // as "12.5".
            if ((int)value == value)
                label.Content = value.ToString("0");
            else
                label.Content = value.ToString();
        }
    }
}
