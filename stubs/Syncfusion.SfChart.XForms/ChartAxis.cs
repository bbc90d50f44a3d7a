// Stands in for the paid chart's axes: the category axis (one label per x value) and the
// numerical axis (labels from 0 to Maximum every Interval).
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms;

public abstract class ChartAxis : BindableObject
{
    public static readonly BindableProperty IntervalProperty =
        BindableProperty.Create(nameof(Interval), typeof(double?), typeof(ChartAxis));

    public static readonly BindableProperty LabelRotationAngleProperty =
        BindableProperty.Create(nameof(LabelRotationAngle), typeof(double), typeof(ChartAxis), 0d);

    /// <summary>
    /// Here this is raised only while SfChart.CreateLabels builds the label texts, since the stub
    /// draws nothing; Syncfusion raises it as the chart lays out each axis label.
    /// </summary>
    public event EventHandler<ChartAxisLabelEventArgs> LabelCreated;

    public double? Interval
    {
        get => (double?)GetValue(IntervalProperty);
        set => SetValue(IntervalProperty, value);
    }

    public double LabelRotationAngle
    {
        get => (double)GetValue(LabelRotationAngleProperty);
        set => SetValue(LabelRotationAngleProperty, value);
    }

    internal abstract IEnumerable<string> CreateLabels(IEnumerable<object> values);

    protected string RaiseLabelCreated(string content)
    {
        var args = new ChartAxisLabelEventArgs { LabelContent = content };
        LabelCreated?.Invoke(this, args);
        return args.LabelContent;
    }
}

public class CategoryAxis : ChartAxis
{
    internal override IEnumerable<string> CreateLabels(IEnumerable<object> values)
    {
        var step = Math.Max(1, (int)(Interval ?? 1));
        return values.Where((_, index) => index % step == 0)
            .Select(x => RaiseLabelCreated(Convert.ToString(x, CultureInfo.CurrentCulture)))
            .ToList();
    }
}

public class NumericalAxis : ChartAxis
{
    public static readonly BindableProperty MaximumProperty =
        BindableProperty.Create(nameof(Maximum), typeof(double?), typeof(NumericalAxis));

    public double? Maximum
    {
        get => (double?)GetValue(MaximumProperty);
        set => SetValue(MaximumProperty, value);
    }

    /// <summary>
    /// Without a set Maximum the axis runs up to the largest value; without a set Interval it has
    /// five steps.
    /// </summary>
    internal override IEnumerable<string> CreateLabels(IEnumerable<object> values)
    {
        var numbers = values.Select(x => Convert.ToDouble(x, CultureInfo.InvariantCulture)).ToList();
        var minimum = Math.Min(0, numbers.DefaultIfEmpty().Min());
        var maximum = Maximum ?? numbers.DefaultIfEmpty().Max();
        var interval = Interval ?? Math.Max(1, Math.Ceiling((maximum - minimum) / 5));

        var labels = new List<string>();
        for (var value = minimum; value <= maximum; value += interval)
            labels.Add(RaiseLabelCreated(value.ToString(CultureInfo.CurrentCulture)));
        return labels;
    }
}

public class ChartAxisLabelEventArgs : EventArgs
{
    public string LabelContent { get; set; }
}
