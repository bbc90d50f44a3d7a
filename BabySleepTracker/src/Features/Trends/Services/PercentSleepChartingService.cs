/*
 * Produces percent-sleep chart data for a trends range using the shared average-trend base class.
 * After the base data check, an empty result is returned if the caller is busy. Otherwise, day
 * sleep summaries feed the base line-chart generator, whose items are cast to percent-sleep items
 * and paired with the base's cached average sleep per day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using NodaTime;

namespace BabySleepTracker.Features.Trends.Services
{
    public interface IPercentSleepChartingService
    {
        Task<(bool AnyNewNotes, int AverageSleepPerDay, IEnumerable<PercentSleepChartItem> Items)>
            GetDataForPercentSleepChart(
                TrendsRange selectedRange,
                Func<bool> isBusyCheckerFunction,
                Func<Task<bool>> refreshDataFunction
            );
    }

    public sealed class PercentSleepChartingService : AbstractAverageTrendChartingService, IPercentSleepChartingService
    {
        public PercentSleepChartingService(
            DaySleepService daySleepService,
            INoteService noteService,
            IClockService clockService,
            ISnackBarService snackBarService,
            ITrackEventService trackEventService,
            INavigationService navigationService
        )
            : base(daySleepService, noteService, clockService, snackBarService, trackEventService, navigationService)
        {
        }

        public async Task<(bool AnyNewNotes, int AverageSleepPerDay, IEnumerable<PercentSleepChartItem> Items)>
            GetDataForPercentSleepChart(
                TrendsRange selectedRange,
                Func<bool> isBusyCheckerFunction,
                Func<Task<bool>> refreshDataFunction
            )
        {
            await EnsureDataExists(refreshDataFunction);

            // While the caller reports busy, this returns no new notes, a zero average and an
            // empty item list instead of loading summaries.
            if (isBusyCheckerFunction.Invoke() == true)
                return (false, 0, Array.Empty<PercentSleepChartItem>());

            IEnumerable<DaySleepsSummary>
                viewItems = await base.DaySleepService.GetDaySleepsSummaries(selectedRange, true);

            // Passed to the chart generator in place of the caller's callback, this reruns this
            // whole method with the same arguments and keeps only its AnyNewNotes flag.
            Func<Task<bool>> newRefreshDataFunction = async () => (await GetDataForPercentSleepChart(
                        selectedRange,
                        isBusyCheckerFunction,
                        refreshDataFunction
                    )
                ).AnyNewNotes;

            // The continuation reads Result from the finished generator task and reshapes it into
            // this method's three-part tuple.
            return await GenerateLineChartItems(
                    viewItems,
                    selectedRange,
                    newRefreshDataFunction
                )
                .ContinueWith(
                    viewItems => GenerateCachedDataForPercentSleepChart(
                        viewItems.Result,
                        base.DaySleepService.GetStartDateFor(selectedRange),
                        selectedRange
                    )
                );
        }

        private (bool AnyNewNotes, int AverageSleepPerDay, IEnumerable<PercentSleepChartItem> Items)
            GenerateCachedDataForPercentSleepChart(
                (bool AnyNewNotes, IEnumerable<AbstractTrendChartItem> Items) viewItems,
                LocalDate? startDate,
                TrendsRange selectedRange
            )
        {
            // The average comes from the base's CachedData, not from these items. Cast is lazy, so
            // it throws for an item that is not a PercentSleepChartItem only when the sequence is
            // enumerated.
            return (viewItems.AnyNewNotes, CachedData.AverageSleepPerDay, viewItems.Items.Cast<PercentSleepChartItem>());
        }
    }
}
