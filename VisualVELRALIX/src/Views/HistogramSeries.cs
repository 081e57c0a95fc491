/*
 * Column series that lays out its own columns again, so that every ColumnSeries on this
 * independent axis splits each category's range evenly and side by side.
 */
using System.Linq;
using System.Windows;
using Microsoft.VisualBasic;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections;

namespace VisualVELRALIX.Views
{
    class HistogramSeries : ColumnSeries
    {
        protected override void UpdateDataPoint(DataPoint dataPoint)
        {
            base.UpdateDataPoint(dataPoint);
            var item = dataPoint.ActualIndependentValue;
            Range<UnitValue> range = base.GetCategoryRange(item);
            // With no data in the range, both bounds are 0 and the column gets zero width.
            var minCategoria = range.HasData ? (double)range.Minimum.Value : 0;
            var maxCategoria = range.HasData ? (double)range.Maximum.Value : 0;
            var lengthCategory = maxCategoria - minCategoria;
            IEnumerable<ColumnSeries> seriesColumn = this.SeriesHost.Series.OfType<ColumnSeries>().Where(series => (object)series.ActualIndependentAxis == (object)base.ActualIndependentAxis);
            var SeriesCount = seriesColumn.Count();

            // Example: category range 0 to 90 with 3 series gives 30 each; the series at index 2
            // is placed at left 60 with width 30.
            var adjustedLength = lengthCategory / SeriesCount;
            // Position of this series among them, so each one's columns sit beside the others'.
            var factorItemActual = seriesColumn.ToList().IndexOf(this);
            var offset = factorItemActual * System.Math.Round(adjustedLength);
            var left = minCategoria + offset;
            var leftround = System.Math.Round(left);
            var widthRound = System.Math.Round(adjustedLength);
            // This overrides the position and width that the base update just set.
            Canvas.SetLeft(dataPoint, leftround);
            dataPoint.Width = widthRound;
        }
    }
}
