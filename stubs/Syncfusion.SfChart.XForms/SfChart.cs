// Stands in for the paid SfChart control: a view holding the axes and series the app gives it.
// Nothing is drawn; CreateLabels makes the texts a chart would show (axis labels and data marker
// labels), raising the label events on the way so the app can reformat them.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms;

[ContentProperty(nameof(Series))]
public class SfChart : View
{
    public static readonly BindableProperty PrimaryAxisProperty =
        BindableProperty.Create(nameof(PrimaryAxis), typeof(ChartAxis), typeof(SfChart), propertyChanged: OnPartChanged);

    public static readonly BindableProperty SecondaryAxisProperty =
        BindableProperty.Create(nameof(SecondaryAxis), typeof(ChartAxis), typeof(SfChart), propertyChanged: OnPartChanged);

    public SfChart()
    {
        Series.CollectionChanged += (_, _) => UpdateBindingContexts();
    }

    public ChartAxis PrimaryAxis
    {
        get => (ChartAxis)GetValue(PrimaryAxisProperty);
        set => SetValue(PrimaryAxisProperty, value);
    }

    public ChartAxis SecondaryAxis
    {
        get => (ChartAxis)GetValue(SecondaryAxisProperty);
        set => SetValue(SecondaryAxisProperty, value);
    }

    public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();

    /// <summary>
    /// The texts the chart shows: the primary axis labels, the secondary axis labels, then the
    /// data marker labels of each visible series whose marker shows labels.
    /// </summary>
    public IReadOnlyList<string> CreateLabels()
    {
        var visible = Series.Where(x => x.IsVisible).ToList();
        var labels = new List<string>();
        if (PrimaryAxis != null)
            labels.AddRange(PrimaryAxis.CreateLabels(visible.SelectMany(x => x.GetPoints()).Select(x => x.X).Distinct()));
        if (SecondaryAxis != null)
            labels.AddRange(SecondaryAxis.CreateLabels(visible.SelectMany(x => x.GetPoints()).Select(x => x.Y)));
        foreach (var series in visible)
            labels.AddRange(series.CreateMarkerLabels());
        return labels;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        UpdateBindingContexts();
    }

    static void OnPartChanged(BindableObject bindable, object oldValue, object newValue) => ((SfChart)bindable).UpdateBindingContexts();

    void UpdateBindingContexts()
    {
        foreach (BindableObject part in Series.Cast<BindableObject>().Append(PrimaryAxis).Append(SecondaryAxis).Where(x => x != null))
            SetInheritedBindingContext(part, BindingContext);
    }
}
