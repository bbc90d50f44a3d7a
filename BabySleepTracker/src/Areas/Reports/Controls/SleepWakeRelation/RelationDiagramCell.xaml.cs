/*
 * Draws one row of a sleep/wake relation diagram: a bar whose segments are sized by day sleep,
 * night sleep and wake time, plus a coloured text breakdown and a total. The cell binds its own
 * Data to its binding context, so each new item runs OnDataChanged, which rebuilds the grid
 * columns, tappable borders and label spans from scratch. Each segment's border carries a command
 * that opens a popup listing that category's intervals for the item's date. Segments always appear
 * in the order day, night, wake, and any category whose duration is not greater than zero is left
 * out.
 */
using BabySleepTracker.Areas.Popups;
using BabySleepTracker.Areas.Reports.ViewModels.RelationDiagram;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Resources;
using BabySleepTracker.Resources.Converters;
using BabySleepTracker.Resources.Markup;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.Markup;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Reports.Controls.SleepWakeRelation
{
    public partial class RelationDiagramCell : StackLayout
    {
        #region Bindable Properties
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data), typeof(RelationDiagramCellItem), typeof(RelationDiagramCell), propertyChanged: OnDataChanged);
        #endregion

        public RelationDiagramCell()
        {
            InitializeComponent();

            // Binding to "." makes Data follow the BindingContext, for example the item a list
            // template supplies. Without it, Data would be set only by explicit assignment, and
            // OnDataChanged would not rebuild the row when the context changes.
            SetBinding(DataProperty, new Binding("."));
        }
        
        #region Commands
        /// <summary>
        /// Each getter builds a new command on every access. A border keeps whichever instance it
        /// received when it was created.
        /// </summary>
        private ICommand NightSleepTapCommand => CommandHelper.Create(OnNightSleepTap);

        private ICommand DaySleepTapCommand => CommandHelper.Create(OnDaySleepTap);

        private ICommand WakeTapCommand => CommandHelper.Create(OnWakeTap);

        private async Task OnNightSleepTap()
        {
            // The popup title is the item's date in day-and-month form, followed by a category
            // caption and that category's intervals. The other two handlers differ only in caption
            // and list.
            var popup = new SleepMonthDiagramSleepInfoPopup(Data.Date.ToString(DateFormats.dd_MMMM), LocalizedResources.NightSleep, Data.NightSleeps);
            await PopupNavigation.Instance.PushAsync(popup);
        }

        private async Task OnDaySleepTap()
        {
            var popup = new SleepMonthDiagramSleepInfoPopup(Data.Date.ToString(DateFormats.dd_MMMM), LocalizedResources.DaySleep, Data.DaySleeps);
            await PopupNavigation.Instance.PushAsync(popup);
        }

        private async Task OnWakeTap()
        {
            var popup = new SleepMonthDiagramSleepInfoPopup(Data.Date.ToString(DateFormats.dd_MMMM), LocalizedResources.Wake, Data.Wakes);
            await PopupNavigation.Instance.PushAsync(popup);
        }
        #endregion
        #region Bindable Properties
        public RelationDiagramCellItem Data
        {
            get => (RelationDiagramCellItem)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        private static void OnDataChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cell = (RelationDiagramCell)bindable;
            // Clearing first removes the columns and borders left by the previous item, so reused
            // cells don't stack segments. When the new value is null, the grid is left empty.
            cell.grdContent.ColumnDefinitions.Clear();
            cell.grdContent.Children.Clear();
            var data = (RelationDiagramCellItem)newValue;
            if (data != null)
            {
                var nightSleep = data.NightSleeps.GetDuration();
                var daySleep = data.DaySleeps.GetDuration();
                var wake = data.Wakes.GetDuration();
                // The total is the denominator for every star width. Example: day 2h, night 10h,
                // wake 12h gives 1440 minutes, so the widths are 120/1440 ≈ 0.083, 600/1440 ≈
                // 0.417 and 720/1440 = 0.5 star. Star sizes are relative, so only these ratios
                // matter.
                var sum = nightSleep + daySleep + wake;

                // This holds the next free grid column, so a skipped category leaves no gap. With
                // no day sleep, night takes column 0 and wake takes column 1.
                var column = 0;
                var lblFormattedString = new FormattedString();
                if (daySleep.IsGreatThanZero())
                {
                    lblFormattedString.Spans.Add(new Span()
                        .Text(StringManager.GetHoursAndMinutesString(daySleep))
                        .TextColor(Colors.DayLight, Colors.DayDark)
                    );
                    cell.grdContent.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(daySleep.TotalMinutes / sum.TotalMinutes, GridUnitType.Star)
                    });
                    var daySleepBorder = new BorderWithTap
                    {
                        CornerRadius = 4,
                        Command = cell.DaySleepTapCommand
                    };
                    daySleepBorder.SetAppThemeColor(BorderWithTap.NormalColorProperty, Colors.DayLight, Colors.DayDark);
                    // The border's column must match the ColumnDefinition just added, which is why
                    // column advances only after both are added.
                    daySleepBorder.Column(column);
                    cell.grdContent.Children.Add(daySleepBorder);
                    column++;
                }
                if (nightSleep.IsGreatThanZero())
                {
                    // The two-space separator goes in only when an earlier span exists, so the
                    // text never starts with blank space.
                    if (lblFormattedString.Spans.Any())
                    {
                        lblFormattedString.Spans.Add(new Span(){Text = "  "});
                    }

                    lblFormattedString.Spans.Add(new Span()
                        .Text(StringManager.GetHoursAndMinutesString(nightSleep))
                        .TextColor(Colors.NightLight, Colors.NightDark)
                    );
                    cell.grdContent.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(nightSleep.TotalMinutes / sum.TotalMinutes, GridUnitType.Star)
                    });
                    var nightSleepBorder = new BorderWithTap
                    {
                        CornerRadius = 4,
                        Command = cell.NightSleepTapCommand
                    };
                    nightSleepBorder.SetAppThemeColor(BorderWithTap.NormalColorProperty, Colors.NightLight, Colors.NightDark);
                    nightSleepBorder.Column(column);
                    cell.grdContent.Children.Add(nightSleepBorder);
                    column++;
                }
                if (wake.IsGreatThanZero())
                {
                    if (lblFormattedString.Spans.Any())
                    {
                        lblFormattedString.Spans.Add(new Span(){Text = "  "});
                    }

                    lblFormattedString.Spans.Add(new Span()
                        .Text(StringManager.GetHoursAndMinutesString(wake))
                        .TextColor(Colors.ChartWakeLight, Colors.ChartWakeDark)
                    );
                    cell.grdContent.ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = new GridLength(wake.TotalMinutes / sum.TotalMinutes, GridUnitType.Star)
                    });
                    var wakeBorder = new BorderWithTap
                    {
                        CornerRadius = 4,
                        Command = cell.WakeTapCommand
                    };
                    wakeBorder.SetAppThemeColor(BorderWithTap.NormalColorProperty, Colors.ChartWakeLight, Colors.ChartWakeDark);
                    wakeBorder.Column(column);
                    // Wake is the last segment, so column is not advanced afterwards.
                    cell.grdContent.Children.Add(wakeBorder);
                }
                
                // A new FormattedString replaces the old text instead of adding to it. The total
                // label shows the sum of all three durations, including any that were skipped.
                cell.lblInfo.FormattedText = lblFormattedString;
                cell.lblSum.Text = sum.ToSumString();
            }
        }

        #endregion
    }
}
