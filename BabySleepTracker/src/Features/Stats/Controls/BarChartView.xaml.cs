/*
 * Draws one chart bar from a BarChartModel. SetAppearance scales Value into a fraction of Max and
 * fills the label. It then sets the colours from the norm status, and the label size and tilt from
 * the column count.
 */
using BabySleepTracker.Infrastructure.Controls.BarChart;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarChartView
    {
        public BarChartView()
        {
            InitializeComponent();
        }

        public void SetAppearance(BarChartModel data)
        {
            // A null model and IsActive false both hide the whole view.
            if (data?.IsActive != true)
            {
                IsVisible = false;
                return;
            }

            IsVisible = true;
            var barVal = 0d;
            var barMax = 0d;

            // With Max zero or negative the bar stays 0 of 0, so there is no division by zero;
            // otherwise Value 6 and Max 8 give 0.75 of 1.
            if (data.Max > 0)
            {
                barMax = 1;
                barVal = data.Value / data.Max;
            }

            ctrlProgress.Value = new BarViewDataModel(barVal, barMax);
            lblValue.Text = data.ValueString;

            SetColors(data);
            lblValue.FontSize = data.ColumnsCount <= 11 ? 11 : 10;
            ctrlContainer.Rotation = GetRotation(data);
            // Blank text hides only the label container; the bar itself still shows.
            ctrlContainer.IsVisible = !string.IsNullOrWhiteSpace(data.ValueString);
        }

        /// <summary>
        /// Labels tilt as columns crowd: 8 or fewer stay level, 9 to 12 turn -45 degrees, and more
        /// turn -90.
        /// </summary>
        private static int GetRotation(BarChartModel data)
        {
            return data.ColumnsCount switch
            {
                <= 8 => 0,
                <= 12 => -45,
                _ => -90
            };
        }

        /// <summary>
        /// Each status maps to a label colour pair and a bar colour pair for light and dark themes,
        /// and any other status falls back to the primary colours.
        /// </summary>
        private void SetColors(BarChartModel data)
        {
            (Color light, Color dark) outerColor = data.NormStatus switch
            {
                NormStatusEnum.Great => (Colors.DiagramNormalContainer, Colors.DiagramNormalBar), 
                NormStatusEnum.Equal => (Colors.DiagramGoodContainer, Colors.DiagramGoodBar), 
                NormStatusEnum.Less => (Colors.DiagramBadContainer, Colors.DiagramBadBar), 
                _ => (Colors.PrimaryOpacityLight, Colors.PrimaryOpacityDark)
            };
            
            lblValue.SetAppThemeColor(BackgroundColorProperty, outerColor.light, outerColor.dark);
            
            (Color light, Color dark) innerColor = data.NormStatus switch
            {
                NormStatusEnum.Great => (Colors.DiagramNormalBar, Colors.DiagramNormalBarDark), 
                NormStatusEnum.Equal => (Colors.DiagramGoodBar, Colors.DiagramGoodBarDark), 
                NormStatusEnum.Less => (Colors.DiagramBadBar, Colors.DiagramBadBarDark), 
                _ => (Colors.PrimaryLight, Colors.PrimaryDark)
            };
            
            ctrlProgress.SetAppThemeColor(BarWidgetBase.ValueColorProperty, innerColor.light, innerColor.dark);
            // The bar track reuses the bar colour, with alpha scaled by 0.3 in the light theme and
            // by 0.2 in the dark theme.
            ctrlProgress.SetAppThemeColor(BackgroundColorProperty, innerColor.light.MultiplyAlpha(0.3), innerColor.dark.MultiplyAlpha(0.2));
        }
    }
}
