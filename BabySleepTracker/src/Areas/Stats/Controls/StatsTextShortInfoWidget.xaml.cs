/*
 * Draws a compact tile for one stat value, used as a cell in the short-info row. Setting Value
 * rebuilds it. An active value gets norm-based background and border colours plus a
 * StatsValueLabel turned on its side. An inactive or null value clears the content and falls back
 * to the input background with a transparent border. The colour mapping matches the full-info
 * tile: Less, Equal and Great each get their own pair, and anything else gets the defaults.
 */
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.Helpers;
using BabySleepTracker.Models.Stats.StatsValues;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Border = BabySleepTracker.Infrastructure.Controls.Border;

namespace BabySleepTracker.Areas.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsTextShortInfoWidget : Border
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(
                nameof(Value),
                typeof(IStatsValueBase),
                typeof(StatsTextShortInfoWidget),
                default(IStatsValueBase),
                BindingMode.OneWay);
        
        public StatsTextShortInfoWidget()
        {
            InitializeComponent();
        }

        public IStatsValueBase Value
        {
            get => (IStatsValueBase) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(Value):
                {
                    Build();
                    break;
                }
            }
            
            base.OnPropertyChanged(propertyName);
        }

        private void Build()
        {
            // Unlike the inactive branch, the active branch does not clear Content first;
            // GetSimpleView's result simply replaces it.
            if (Value?.IsActive == true)
            {
                SetContentBackground(Value.NormStatus);
                Content = GetSimpleView(Value);
            }
            else
            {
                Content = null;
                // Resets the colours as well as the content, so a reused cell does not keep norm
                // colours from an earlier value.
                this.SetAppThemeColor(
                    BackgroundColorProperty,
                    Colors.InputLight,
                    Colors.InputDark);
                this.SetAppThemeColor(
                    Frame.BorderColorProperty,
                    Color.Transparent,
                    Color.Transparent);
            }
        }
        
        private void SetContentBackground(NormStatusEnum status)
        {
            // The container colours fill the tile and the matching bar colours become the border.
            // Unmatched statuses get the input background and an invisible border.
            var (backgroundLight, backgroundDark) = status switch
            {
                NormStatusEnum.Less => (Colors.DiagramBadContainer, Colors.DiagramBadContainerDark),
                NormStatusEnum.Equal => (Colors.DiagramGoodContainer, Colors.DiagramGoodContainerDark),
                NormStatusEnum.Great => (Colors.DiagramNormalContainer, Colors.DiagramNormalContainerDark),
                _ => (Colors.InputLight, Colors.InputDark)
            };
            
            this.SetAppThemeColor(
                BackgroundColorProperty,
                backgroundLight,
                backgroundDark);
            
            (Color light, Color dark) = GetBorderColor(status);
            
            this.SetAppThemeColor(
                Frame.BorderColorProperty,
                light,
                dark);
            return;

            static (Color BackgroundLight, Color BackgroundDark) GetBorderColor(NormStatusEnum borderStatus) =>
                borderStatus switch
                {
                    NormStatusEnum.Less => (Colors.DiagramBadBar, Colors.DiagramBadBarDark),
                    NormStatusEnum.Equal => (Colors.DiagramGoodBar, Colors.DiagramGoodBarDark),
                    NormStatusEnum.Great => (Colors.DiagramNormalBar, Colors.DiagramNormalBarDark),
                    _ => (Color.Transparent, Color.Transparent)
                };
        }

        /// <summary>
        /// Wraps the label in a fixed 128-unit-high view and rotates it so the value reads
        /// vertically, fitting the narrow column the row gives each day.
        /// </summary>
        private static View GetSimpleView(IStatsValueBase statsValue)
        {
            var contentView = new ContentView()
                .FillExpandVertical()
                .Height(128d)
                .Padding(-40f);

            var cell = new StatsValueLabel
            {
                Value = statsValue
            }.CenterExpand().FontSize(FontHelper.SecondaryTextFontSize);
            
            cell.PrimaryTextColor();
            
            contentView.Content = cell;

            // Rotation is applied after the label is placed in the view, so layout still sizes the
            // label as if it were unrotated.
            cell.Rotation = -90d;
            
            return contentView;
        }
    }
}
