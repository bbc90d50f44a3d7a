/*
 * Builds the summary rows for the reports screen: the date of the first sleep, how many whole days
 * the diary covers, and the total, day and night sleep counts for the cached child. Both InitAsync
 * and OnAppearing run Init on a thread-pool task. Init collects the rows into a local list, then
 * replaces Items on the main thread, so the bound view sees one property change. IsInProgress
 * makes a call that arrives while a run is marked in progress return without doing anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.Summary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryControl : ReportsControlBase
    {
        private readonly ISleepRepository _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
        private ObservableCollection<TitleWithDetailModel> _items = new ObservableCollection<TitleWithDetailModel>();

        public SummaryControl()
        {

            InitializeComponent();

            // Ties IsActive, by property name, to IsSummaryActive on whatever binding context the
            // control receives.
            SetBinding(IsActiveProperty, new Binding(nameof(ViewModels.ReportsRootViewModel.IsSummaryActive)));
        }

        public ObservableCollection<TitleWithDetailModel> Items
        {
            get => _items;
            // The setter raises PropertyChanged because Items is only ever replaced as a whole
            // collection, never changed in place.
            private set
            {
                _items = value;
                OnPropertyChanged();
            }
        }

        protected override Task InitAsync()
        {
            // Init queries the repository synchronously, so it is moved onto the thread pool
            // instead of the caller's thread.
            return Task.Run(Init);
        }

        public override void OnAppearing()
        {
            // The task is not awaited, so appearing is not held up by the repository queries.
            Task.Run(Init).FireAndForget();
        }

        private void Init()
        {
            // A call that arrives while a run is marked in progress returns at once and leaves
            // Items unchanged.
            if (IsInProgress)
            {
                return;
            }

            IsInProgress = true;

            var tempItems = new List<TitleWithDetailModel>();

            //First sleep
            var firstSleep = _sleepRepository.GetFirstSleep(ChildrenRepository.Cache.SyncId);
            // With no sleeps recorded, the first-sleep and duration rows are skipped, but the
            // three count rows are still added with zero.
            if (null != firstSleep)
            {
                tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_FirstSleep,
                    I18nHelper.DateFull(firstSleep.Start.DateTime)));
            }

            //Diary duration
            var lastSleep = _sleepRepository.GetLastSleep(ChildrenRepository.Cache.SyncId);
            if (null != firstSleep && null != lastSleep)
            {
                // An unfinished last sleep falls back to its start time. Example: first start day
                // 1 08:00 and last end day 4 07:00 give 2.96 days, floored to 2.
                var dTotal = Math.Floor(((lastSleep.End ?? lastSleep.Start) - firstSleep.Start).TotalDays);
                // The day count also picks the nominative form of the word for days.
                var diffString = $"{dTotal} {StringManager.GetDaysDurationNominative((int) dTotal)}";
                tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_DairyDuration, diffString));
            }

            //Sleep count.
            var daySleepCount = _sleepRepository.Count(x =>
                x.ChildIdForSync == ChildrenRepository.Cache.SyncId && !x.IsNight);
            var nightSleepCount = _sleepRepository.Count(x =>
                x.ChildIdForSync == ChildrenRepository.Cache.SyncId && x.IsNight);
            // Each count is a separate query on the cached child's sync id, and the day and night
            // filters split on IsNight, so the total is their sum.
            var totalSleepCount = daySleepCount + nightSleepCount;


            tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_TotalSleepCount,
                totalSleepCount.ToString()));
            tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_DaySleepCount,
                daySleepCount.ToString()));
            tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_NightSleepCount,
                nightSleepCount.ToString()));

            // Items is bound to the UI, so the swap is queued to the main thread after the list
            // has been built off it.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Items = new ObservableCollection<TitleWithDetailModel>(tempItems);
            });

            IsInProgress = false;
        }
    }
}
