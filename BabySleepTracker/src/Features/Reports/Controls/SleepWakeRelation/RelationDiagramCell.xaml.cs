/*
 * Draws one day as a horizontal bar split into day-sleep, night-sleep and wake segments, with each
 * segment's width proportional to its duration. It also shows a colored text summary and a total.
 * Whenever Data changes, OnDataChanged clears the grid and rebuilds its columns and tappable
 * borders from the item's three interval lists. Each border carries a command that opens a popup
 * listing the intervals of its kind for that date. Data is bound to the binding context in the
 * constructor, so the cell rebuilds itself whenever its context is set.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups;
using BabySleepTracker.Features.Reports.ViewModels.RelationDiagram;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.SleepWakeRelation
{
    public partial class RelationDiagramCell : StackLayout
    {
        /// <summary>
        /// Bindable so the cell can be driven by bindings; its change callback performs the entire
        /// layout rebuild.
        /// </summary>
        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(
                nameof(Data),
                typeof(RelationDiagramCellItem),
                typeof(RelationDiagramCell),
                propertyChanged: OnDataChanged);

        public RelationDiagramCell()
        {
            InitializeComponent();

            // Binding path "." makes Data follow the BindingContext itself, so assigning a
            // context, for example from a list item template, raises OnDataChanged without extra
            // code.
            this.SetBinding(DataProperty, ".");
        }

        /// <summary>
        /// Each read calls CommandHelper.Create again, so every border built in OnDataChanged gets
        /// its own command instance.
        /// </summary>
        private ICommand NightSleepTapCommand => CommandHelper.Create(OnNightSleepTap);

        private ICommand DaySleepTapCommand => CommandHelper.Create(OnDaySleepTap);

        private ICommand WakeTapCommand => CommandHelper.Create(OnWakeTap);

        /// <summary>
        /// Reads Data at tap time, not at build time, so the popup reflects the item that is
        /// current when the user taps; the title pairs the formatted date with the segment's label.
        /// </summary>
        private async Task OnNightSleepTap()
        {
            var popup = new SleepMonthDiagramSleepInfoPopup(
            I18nHelper.DayMonthFull(Data.Date),
                LocalizedResources.NightSleep,
                Data.NightSleeps);

            await PopupNavigation.Instance.PushAsync(popup);
        }

        private async Task OnDaySleepTap()
        {
            var popup = new SleepMonthDiagramSleepInfoPopup(
                I18nHelper.DayMonthFull(Data.Date),
                LocalizedResources.DaySleep,
                Data.DaySleeps);

            await PopupNavigation.Instance.PushAsync(popup);
        }

        private async Task OnWakeTap()
        {
            var popup = new SleepMonthDiagramSleepInfoPopup(
                I18nHelper.DayMonthFull(Data.Date),
                LocalizedResources.Wake,
                Data.Wakes);

            await PopupNavigation.Instance.PushAsync(popup);
        }

        public RelationDiagramCellItem Data
        {
            get => (RelationDiagramCellItem)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        private static void OnDataChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (RelationDiagramCell)bindable;

            // Clearing both columns and children first keeps a rebound cell from stacking old
            // segments next to new ones; if the new value is not a RelationDiagramCellItem the
            // grid stays empty and the labels keep their previous text.
            control.grdContent.ColumnDefinitions.Clear();
            control.grdContent.Children.Clear();

            if (newValue is RelationDiagramCellItem item)
            {
                var nightDuration = SleepStatsCalculator.GetDuration(item.NightSleeps);
                var dayDuration = SleepStatsCalculator.GetDuration(item.DaySleeps);
                var wakeDuration = SleepStatsCalculator.GetDuration(item.Wakes);

                // Shared denominator for the star widths; when no duration passes IsGreatThanZero
                // no branch runs, so no ratio against a zero total is ever computed.
                var totalDuration = nightDuration + dayDuration + wakeDuration;
                // Advances only after a segment is added, so skipped kinds leave no empty columns;
                // day, night, wake is the fixed left-to-right order.
                int columnIndex = 0;

                var formattedString = new FormattedString();

                if (dayDuration.IsGreatThanZero())
                {
                    formattedString.Spans.Add(
                        SpanFactory.Default(
                            StringManager.GetHoursAndMinutesString(dayDuration),
                            FontSizes.Smallest,
                            FontAttributes.None,
                            Colors.DayLight,
                            Colors.DayDark));

                    // Star widths are fractions of the total, e.g. day 180 min, night 600 and wake
                    // 660 out of 1440 give 0.125, about 0.417 and about 0.458, so the segments
                    // fill the grid in proportion.
                    control.grdContent.ColumnDefinitions.Add(
                        new ColumnDefinition
                        {
                            Width = new GridLength(
                                dayDuration.TotalMinutes / totalDuration.TotalMinutes,
                                GridUnitType.Star)
                        });

                    var borderWithTap = new BorderWithTap
                    {
                        CornerRadius = 4,
                        Command = control.DaySleepTapCommand
                    };

                    // Same light and dark pair as the span above, so each text figure is
                    // color-keyed to its bar segment.
                    borderWithTap.SetAppThemeColor(
                        BorderWithTap.NormalColorProperty,
                        Colors.DayLight,
                        Colors.DayDark);

                    borderWithTap.Column(columnIndex);
                    control.grdContent.Children.Add(borderWithTap);
                    columnIndex++;
                }

                if (nightDuration.IsGreatThanZero())
                {
                    // A space span is added only after an earlier span, so the summary never
                    // starts with a leading space; the day branch needs no such check since it
                    // always comes first.
                    if (formattedString.Spans.Any())
                    {
                        formattedString.Spans.Add(SpanFactory.Default(" ", FontSizes.Smallest));
                    }

                    formattedString.Spans.Add(
                        SpanFactory.Default(
                            StringManager.GetHoursAndMinutesString(nightDuration),
                            FontSizes.Smallest,
                            FontAttributes.None,
                            Colors.NightLight,
                            Colors.NightDark));

                    control.grdContent.ColumnDefinitions.Add(
                        new ColumnDefinition
                        {
                            Width = new GridLength(
                                nightDuration.TotalMinutes / totalDuration.TotalMinutes,
                                GridUnitType.Star)
                        });

                    var borderWithTap = new BorderWithTap
                    {
                        CornerRadius = 4,
                        Command = control.NightSleepTapCommand
                    };

                    borderWithTap.SetAppThemeColor(
                        BorderWithTap.NormalColorProperty,
                        Colors.NightLight,
                        Colors.NightDark);

                    borderWithTap.Column(columnIndex);
                    control.grdContent.Children.Add(borderWithTap);
                    columnIndex++;
                }

                if (wakeDuration.IsGreatThanZero())
                {
                    if (formattedString.Spans.Any())
                    {
                        formattedString.Spans.Add(SpanFactory.Default(" ", FontSizes.Smallest));
                    }

                    formattedString.Spans.Add(
                        SpanFactory.Default(
                            StringManager.GetHoursAndMinutesString(wakeDuration),
                            FontSizes.Smallest,
                            FontAttributes.None,
                            Colors.ChartWakeLight,
                            Colors.ChartWakeDark));

                    control.grdContent.ColumnDefinitions.Add(
                        new ColumnDefinition
                        {
                            Width = new GridLength(
                                wakeDuration.TotalMinutes / totalDuration.TotalMinutes,
                                GridUnitType.Star)
                        });

                    var borderWithTap = new BorderWithTap
                    {
                        CornerRadius = 4,
                        Command = control.WakeTapCommand
                    };

                    borderWithTap.SetAppThemeColor(
                        BorderWithTap.NormalColorProperty,
                        Colors.ChartWakeLight,
                        Colors.ChartWakeDark);

                    // No increment follows because wake is the last segment that can be placed.
                    borderWithTap.Column(columnIndex);
                    control.grdContent.Children.Add(borderWithTap);
                }

                control.lblInfo.FormattedText = formattedString;
                // Sum of all three durations, the same value used as the denominator for the
                // segment widths.
                control.lblSum.Text = TimeSpanHelper.ToSumString(totalDuration, "");
            }
        }
    }
}
