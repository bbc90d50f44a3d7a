/*
 * Draws one bar of a bar chart from a BarChartModel, and hides itself when there is no model or
 * the model is inactive. SetAppearance fills the progress control and value label, then calls
 * SetColors and GetRotation to style them. Colours are set as light and dark theme pairs, and text
 * size and rotation shrink as the chart gets more columns.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.BarChart;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Controls;

public partial class BarChartView : Grid
{
    public BarChartView() => InitializeComponent();

    public void SetAppearance(BarChartModel data)
    {
        // A null model or IsActive false hides the whole grid, and the null-conditional check
        // means a null model does not throw.
        if (data?.IsActive == true)
        {
            IsVisible = true;

            double valueProgress = 0;
            double dataProgress = 0;

            // A Max of zero or less leaves both values at 0, so nothing is divided by zero; for
            // example, Value 3 and Max 4 give the pair (0.75, 1).
            if (data.Max > 0)
            {
                dataProgress = 1;
                valueProgress = data.Value / data.Max;
            }

            ctrlProgress.Value = new(valueProgress, dataProgress);

            lblValue.Text = data.ValueString;

            SetColors(data);

            // Charts with up to 11 columns use size 11 text and wider charts use size 10.
            lblValue.FontSize = data.ColumnsCount <= 11 ? 11 : 10;

            ctrlContainer.Rotation = GetRotation(data);
        }
        else
        {
            IsVisible = false;
        }
    }

    /// <summary>
    /// Up to 8 columns keeps the container level, 9 to 12 tilts it by -45 degrees, and 13 or more
    /// turns it by -90 degrees.
    /// </summary>
    private static int GetRotation(BarChartModel data)
    {
        int rotation;

        int colsCount = data.ColumnsCount;

        if (colsCount <= 8)
        {
            rotation = 00;
        }
        else if (colsCount <= 12)
        {
            rotation = -45;
        }
        else
        {
            rotation = -90;
        }

        return rotation;
    }

    private void SetColors(BarChartModel data)
    {
        Color valueBackColor, valueBackColorDark,
            barColor, barColorDark;

        // Great, Equal and Less each choose their own palette, and any other status falls back to
        // the primary colours.
        switch (data.NormStatus)
        {
            case NormStatusEnum.Great:
                valueBackColor = Colors.DiagramNormalContainer;
                valueBackColorDark = Colors.DiagramNormalBar;

                barColor = Colors.DiagramNormalBar;
                barColorDark = Colors.DiagramNormalBarDark;
                break;

            case NormStatusEnum.Equal:
                valueBackColor = Colors.DiagramGoodContainer;
                valueBackColorDark = Colors.DiagramGoodBar;

                barColor = Colors.DiagramGoodBar;
                barColorDark = Colors.DiagramGoodBarDark;
                break;

            case NormStatusEnum.Less:
                valueBackColor = Colors.DiagramBadContainer;
                valueBackColorDark = Colors.DiagramBadBar;

                barColor = Colors.DiagramBadBar;
                barColorDark = Colors.DiagramBadBarDark;
                break;

            default:
                valueBackColor = Colors.PrimaryOpacityLight;
                valueBackColorDark = Colors.PrimaryOpacityDark;

                barColor = Colors.PrimaryLight;
                barColorDark = Colors.PrimaryDark;
                break;
        }

        lblValue.SetAppThemeColor(VisualElement.BackgroundColorProperty, valueBackColor, valueBackColorDark);

        ctrlProgress.SetAppThemeColor(BarWidgetBase.ValueColorProperty, barColor, barColorDark);
        // The track behind the bar uses the bar colour with its alpha scaled by 0.3 in the light
        // theme and 0.2 in the dark theme.
        ctrlProgress.SetAppThemeColor(BackgroundColorProperty,
                                      barColor.MultiplyAlpha(0.3),
                                      barColorDark.MultiplyAlpha(0.2));
    }
}

/// <summary>
/// Holds the values SetAppearance reads for one bar.
/// </summary>
public sealed class BarChartModel
{
    public int ColumnsCount { get; set; }

    public double Max { get; set; }

    public double Value { get; set; }
    public string ValueString { get; set; }

    public LightDarkModel DayColor { get; set; }

    public NormStatusEnum NormStatus { get; set; }

    public bool IsActive { get; set; }
}
