// Reemplazo (stand-in) de los graficos del WPF Toolkit (System.Windows.Controls.DataVisualization),
// que no se sirven en los registros. Es un dibujante: aqui solo estan los tipos y miembros que usan
// HistogramSeries y DataPointBehavior, sin ejes ni dibujo. Sin eje, GetCategoryRange no tiene datos.
using System.Collections.ObjectModel;

namespace System.Windows.Controls.DataVisualization
{
    public struct UnitValue
    {
        public UnitValue(double value) { Value = value; }

        public double Value { get; private set; }
    }

    public struct Range<T>
    {
        public Range(T minimum, T maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
            HasData = true;
        }

        public bool HasData { get; private set; }
        public T Minimum { get; private set; }
        public T Maximum { get; private set; }
    }
}

namespace System.Windows.Controls.DataVisualization.Charting
{
    public class DataPoint : Control
    {
        public object ActualIndependentValue { get; set; }
        public object ActualDependentValue { get; set; }
    }

    public class ColumnDataPoint : DataPoint
    {
    }

    public interface ISeriesHost
    {
        ObservableCollection<object> Series { get; }
    }

    public class ColumnSeries : Control
    {
        public ISeriesHost SeriesHost { get; set; }

        public object ActualIndependentAxis { get; set; }

        protected virtual void UpdateDataPoint(DataPoint dataPoint) { }

        protected Range<UnitValue> GetCategoryRange(object category)
        {
            return new Range<UnitValue>();
        }
    }
}
