// Stands in for the paid chart's series: items read through XBindingPath and YBindingPath, a
// data marker that may show a label per point, and a line series kind.
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms;

public abstract class ChartSeries : BindableObject
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));

    public static readonly BindableProperty XBindingPathProperty =
        BindableProperty.Create(nameof(XBindingPath), typeof(string), typeof(ChartSeries));

    public static readonly BindableProperty YBindingPathProperty =
        BindableProperty.Create(nameof(YBindingPath), typeof(string), typeof(ChartSeries));

    public static readonly BindableProperty IsVisibleProperty =
        BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(ChartSeries), true);

    public static readonly BindableProperty DataMarkerProperty =
        BindableProperty.Create(nameof(DataMarker), typeof(ChartDataMarker), typeof(ChartSeries),
            defaultValueCreator: _ => new ChartDataMarker());

    /// <summary>
    /// Here this is raised only while SfChart.CreateLabels builds the marker texts, and only when
    /// the marker's ShowLabel is true; Syncfusion raises it as the chart draws each data label.
    /// </summary>
    public event EventHandler<ChartDataMarkerLabelCreatedEventArgs> DataMarkerLabelCreated;

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public string XBindingPath
    {
        get => (string)GetValue(XBindingPathProperty);
        set => SetValue(XBindingPathProperty, value);
    }

    public string YBindingPath
    {
        get => (string)GetValue(YBindingPathProperty);
        set => SetValue(YBindingPathProperty, value);
    }

    public bool IsVisible
    {
        get => (bool)GetValue(IsVisibleProperty);
        set => SetValue(IsVisibleProperty, value);
    }

    public ChartDataMarker DataMarker
    {
        get => (ChartDataMarker)GetValue(DataMarkerProperty);
        set => SetValue(DataMarkerProperty, value);
    }

    /// <summary>
    /// The (x, y) pairs of the items; an item whose y value is null has no point.
    /// </summary>
    internal IEnumerable<(object X, object Y)> GetPoints()
    {
        if (ItemsSource == null)
            yield break;

        foreach (var item in ItemsSource)
        {
            var y = Read(item, YBindingPath);
            if (y != null)
                yield return (Read(item, XBindingPath), y);
        }
    }

    internal IEnumerable<string> CreateMarkerLabels()
    {
        if (DataMarker?.ShowLabel != true)
            return Enumerable.Empty<string>();

        return GetPoints().Select(point =>
        {
            var args = new ChartDataMarkerLabelCreatedEventArgs(
                new ChartDataMarkerLabel { Label = Convert.ToString(point.Y, CultureInfo.CurrentCulture) });
            DataMarkerLabelCreated?.Invoke(this, args);
            return args.DataMarkerLabel.Label;
        }).ToList();
    }

    static object Read(object item, string path)
        => string.IsNullOrEmpty(path) ? item : item?.GetType().GetProperty(path)?.GetValue(item);
}

public class LineSeries : ChartSeries
{
}

public class ChartDataMarker : BindableObject
{
    public static readonly BindableProperty ShowLabelProperty =
        BindableProperty.Create(nameof(ShowLabel), typeof(bool), typeof(ChartDataMarker), false);

    public bool ShowLabel
    {
        get => (bool)GetValue(ShowLabelProperty);
        set => SetValue(ShowLabelProperty, value);
    }
}

public class ChartDataMarkerLabel
{
    public string Label { get; set; }
}

public class ChartDataMarkerLabelCreatedEventArgs : EventArgs
{
    public ChartDataMarkerLabelCreatedEventArgs(ChartDataMarkerLabel dataMarkerLabel)
        => DataMarkerLabel = dataMarkerLabel;

    public ChartDataMarkerLabel DataMarkerLabel { get; }
}

/// <summary>
/// A point of a chart in data coordinates.
/// </summary>
public struct Point
{
    public Point(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; set; }

    public double Y { get; set; }
}
