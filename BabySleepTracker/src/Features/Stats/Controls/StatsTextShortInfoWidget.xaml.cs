/*
 * Builds the card once, in the constructor, from the statistic it is given. An active value copies
 * its norm status onto the layout and gets a rotated label as content. A null or inactive value
 * leaves the content empty and the status None.
 */
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Controls
{
    public partial class StatsTextShortInfoWidget : NormIndicatorForStatsLayout
    {
        private readonly IStatsValue _value;

        public StatsTextShortInfoWidget(IStatsValue value)
        {
            InitializeComponent();
            _value = value;
            Build();
        }

        private void Build()
        {
            // Clearing first ensures the inactive branch shows nothing.
            Content = null;

            // A null value counts as inactive through the null-coalescing default of false.
            if (_value?.IsActive ?? false)
            {
                NormStatus = _value.NormStatus;
                Content = GetSimpleView(_value);
            }
            else
            {
                NormStatus = NormStatusEnum.None;
            }
        }

        private static View GetSimpleView(IStatsValue statsValue)
        {
            var label = new StatsValueLabel()
                {
                    Value = statsValue,
                    Rotation = -90
                }
                .FontSize(FontSizes.Hint)
                .CenterExpand();
            ThemeColorsHelper.PrimaryTextColor(label);

            // Rotation only turns the drawn label and does not change the space it is measured in.
            // The negative padding therefore gives the label 40 units more layout room on each
            // side than the 128-high view.
            var layout = new ContentView
            {
                Padding = new Thickness(-40),
                Content = label
            }.FillExpandVertical().Height(128);
            return layout;
        }
    }
}
