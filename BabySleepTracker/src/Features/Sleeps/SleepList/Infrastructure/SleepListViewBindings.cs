/*
 * Picks the cell view for each sleep-list item and defines a timer task that refreshes the list
 * while it shows a recent day. The selector tests for SleepCellItem first, because that one type
 * splits into two templates, then matches the remaining item types by type. The timer task needs
 * its ViewModel assigned before each run to do any work.
 */
#nullable enable

using System;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Models.Extensions;
using Xamarin.Forms;
using BabySleepTracker.Models.Common.Timer;

namespace BabySleepTracker.Features.Sleeps.SleepList.Infrastructure
{
    public sealed class SleepListTemplateSelector : DataTemplateSelector
    {
        protected override DataTemplate? OnSelectTemplate(object item, BindableObject container)
        {
            // A sleep that IsPresent reports as current gets PresentSleepCell; any other sleep
            // gets PastOrFutureSleepCell.
            if (item is SleepCellItem sleepCellItem)
            {
                if (!sleepCellItem.InnerItem.IsPresent())
                {
                    return _pastSleepTemplate;
                }
                return _sleepTemplate;
            }
            // Patterns are tried top to bottom, and an item of any type not listed yields a null
            // template.
            return item switch
            {
                TabletStatsHeaderItem _ => _tabletHeader,
                WakeCellItem _ => _wakeTemplate,
                SleepListPhoneStatsHeaderItem _ => _phoneHeader,
                SingleStatsCellItem _ => _statsTemplate,
                MultiStatsCellItem _ => _statsMultiTemplate,
                SleepListTimeItem _ => _timeTemplate,
                DayBorderCellItem _ => _dayBorderTemplate,
                FutureSleepCellItem _ => _planningSleepTemplate,
                NowBorderCellItem _ => _nowBorderTemplate,
                SleepEmptyCellItem _ => _emptyTemplate,
                _ => null,
            };
        }

        /// <summary>
        /// Each template is built once per selector instance and reused for every matching item, so
        /// items of one kind share one DataTemplate.
        /// </summary>
        private readonly DataTemplate? _sleepTemplate = new DataTemplate(typeof(Cells.PresentSleepCell));
        private readonly DataTemplate? _pastSleepTemplate = new DataTemplate(typeof(Cells.PastOrFutureSleepCell));
        private readonly DataTemplate? _wakeTemplate = new DataTemplate(typeof(Cells.WakeCell));
        private readonly DataTemplate? _phoneHeader = new DataTemplate(typeof(Cells.SleepStatsHeaderCell));
        private readonly DataTemplate? _tabletHeader = new DataTemplate(typeof(Cells.ListHeaderCell));
        private readonly DataTemplate? _statsTemplate = new DataTemplate(typeof(SingleStatsCell));
        private readonly DataTemplate? _statsMultiTemplate = new DataTemplate(typeof(MultiStatsCell));
        private readonly DataTemplate? _timeTemplate = new DataTemplate(typeof(Cells.SleepListTimeCell));
        private readonly DataTemplate? _planningSleepTemplate = new DataTemplate(typeof(Cells.FutureSleepCell));
        private readonly DataTemplate? _nowBorderTemplate = new DataTemplate(typeof(Cells.NowBorderCell));
        private readonly DataTemplate? _dayBorderTemplate = new DataTemplate(typeof(DayBorderCell));
        private readonly DataTemplate? _emptyTemplate = new DataTemplate(typeof(Cells.SleepEmptyCell));
    }

    public sealed class SleepListTimerTask : IAppTimerTask
    {
        /// <summary>
        /// Order has no setter or initializer, so it stays null.
        /// </summary>
        public int? Order { get; }
        /// <summary>
        /// Only the owner can assign the view model. The null! initializer silences the nullable
        /// warning, which is why ExecuteAsync still checks for null.
        /// </summary>
        public SleepListViewModel ViewModel
        {
            private get;
            set;
        } = null!;

        public async Task ExecuteAsync()
        {
            // If the view model was never assigned, the run finishes without doing any work.
            if (ViewModel != null)
            {
                DateTime selectedDate = ViewModel.SelectedDate;
                // Only today and yesterday trigger a refresh. A date three days back skips
                // ForceRefresh on every tick.
                if (NodaTimeHelper.IsToday(selectedDate) || NodaTimeHelper.IsYesterday(selectedDate))
                {
                    await ViewModel.ForceRefresh();
                }
            }
        }
    }
}
