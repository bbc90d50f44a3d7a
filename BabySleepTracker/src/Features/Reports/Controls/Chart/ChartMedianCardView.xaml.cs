/*
 * Code-behind for a tappable card whose XAML binds its label and chart value display to this
 * control's own Title and Value through the ctrlRoot reference, so setting either property updates
 * the card.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Chart
{
    public partial class ChartMedianCardView : BabySleepTracker.Infrastructure.Controls.Borders.InputBorderWithTap
    {
        public ChartMedianCardView()
        {
            // Builds the XAML tree, which the bindings need to exist.
            InitializeComponent();
        }

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            "Title", typeof(string), typeof(ChartMedianCardView));

        public string Title
        {
            get { return (string)(GetValue(TitleProperty)); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Held value is passed unchanged to StatsValueLabelForChart.Value.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            "Value", typeof(Models.Common.Stats.StatsValues.IStatsValue), typeof(ChartMedianCardView));

        public Models.Common.Stats.StatsValues.IStatsValue Value
        {
            get { return (Models.Common.Stats.StatsValues.IStatsValue)(GetValue(ValueProperty)); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
