/*
 * Renders a single stat value as a bordered tile whose colours reflect how the value compares to
 * its norm. Setting Value rebuilds the tile. An active time value is shown as hours and/or minutes
 * in HoursAndMinutesWidget views. An active integer value is shown as one text line. An inactive
 * or null value gets the plain input background and a transparent border. SetContentBackground
 * maps the norm status to a matching container and bar colour pair for light and dark themes.
 */
using BabySleepTracker.Infrastructure.Controls;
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
using Grid = Xamarin.Forms.Grid;

namespace BabySleepTracker.Areas.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsTextFullInfoWidget : Border
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(
                nameof(Value),
                typeof(IStatsValueBase),
                typeof(StatsTextFullInfoWidget),
                default(IStatsValueBase),
                BindingMode.OneWay);
        
        public StatsTextFullInfoWidget()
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
            // Cleared first so that an inactive value, a zero duration or a value of another type
            // leaves the tile empty, rather than keeping the previous content.
            Content = null;
            
            if (Value?.IsActive == true)
            {
                // Colours are applied for every active value, even when the switch below ends with
                // no content.
                SetContentBackground(Value.NormStatus);
                switch (Value)
                {
                    case TimeStatsValue timeStatsValue:
                    {
                        // TotalHours is truncated rather than wrapped at 24, while Minutes is only
                        // the minutes part. So 26 h 30 min gives hours 26 and minutes 30.
                        var hours = (int) timeStatsValue.Value.TotalHours;
                        var minutes = timeStatsValue.Value.Minutes;
                        // For example, 1 h 30 min stacks both parts, 2 h 0 min shows only hours, 0
                        // h 45 min shows only minutes, and 0 h 0 min shows nothing.
                        switch (hours)
                        {
                            case > 0 when minutes > 0:
                                var stackLayout = new StackLayout { Spacing = 0 }.Center();
                                stackLayout.Children.Add(GetHours(hours, Value.NormStatus));
                                stackLayout.Children.Add(GetMinutes(minutes, Value.NormStatus));
                                Content = stackLayout;
                                break;
                            case > 0:
                                Content = GetHours(hours, Value.NormStatus).Center();
                                break;
                            default:
                            {
                                if (minutes > 0)
                                    Content = GetMinutes(minutes, Value.NormStatus).Center();
                                break;
                            }
                        }
                        break;
                    }
                    case IntStatsValue intStatsValue:
                    {
                        // The formatted value goes in the top text and the bottom text stays
                        // empty, reusing the hours/minutes layout for a single number.
                        Content = new HoursAndMinutesWidget
                        {
                            TopText = StatsValueHelper.GetString(intStatsValue),
                            BottomText = string.Empty,
                            WithNorm = Value.NormStatus != NormStatusEnum.None
                        }.Center();
                        break;
                    }
                }
            }
            else
            {
                // Resets both colours so that a tile that was active before does not keep its norm
                // colours.
                this.SetAppThemeColor(
                    BackgroundColorProperty,
                    Colors.InputLight,
                    Colors.InputDark);
                this.SetAppThemeColor(
                    Frame.BorderColorProperty,
                    Color.Transparent,
                    Color.Transparent);
            }
            
            // Builds one duration part, using StringManager to get the nominative unit word that
            // matches the count.
            static View GetHours(int hours, NormStatusEnum status) => new HoursAndMinutesWidget
            {
                TopText = hours.ToString(),
                BottomText = StringManager.GetHoursDurationNominative(hours),
                WithNorm = status != NormStatusEnum.None
            };

            static View GetMinutes(int minutes, NormStatusEnum status) => new HoursAndMinutesWidget
            {
                TopText = minutes.ToString(),
                BottomText = StringManager.GetMinutesDurationNominative(minutes),
                WithNorm = status != NormStatusEnum.None
            };
        }

        private void SetContentBackground(NormStatusEnum status)
        {
            (Color contentLight, Color contentDark) = status switch
            {
                NormStatusEnum.Less => (Colors.DiagramBadContainer, Colors.DiagramBadContainerDark),
                NormStatusEnum.Equal => (Colors.DiagramGoodContainer, Colors.DiagramGoodContainerDark),
                NormStatusEnum.Great => (Colors.DiagramNormalContainer, Colors.DiagramNormalContainerDark),
                _ => (Colors.InputLight, Colors.InputDark)
            };
            
            this.SetAppThemeColor(
                BackgroundColorProperty,
                contentLight,
                contentDark);
            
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
    }
}
