/*
 * Builds a summary of the selected child's sleep diary: the date of the first sleep, the diary
 * span in whole days, and counts of total, day and night sleeps. The work runs on a thread-pool
 * task both for the initial load and each time the control appears. Rows are gathered in a local
 * list and published to Items on the main thread, so bound views see one finished collection.
 * IsInProgress makes a run that starts while another is marked in progress return at once.
 */
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Reports.Controls.Summary
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryControl : ReportsControlBase
    {
        private readonly ISleepRepository _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
        private ObservableCollection<TitleWithDetailModel> _items = new ObservableCollection<TitleWithDetailModel>();

        public SummaryControl()
        {
            InitializeComponent();
            // IsActive follows the view model's IsSummaryActive flag through the control's binding
            // context.
            SetBinding(IsActiveProperty, nameof(ReportsViewModel.IsSummaryActive));
        }

        protected override Task InitAsync()
        {
            return Task.Run(Init);
        }

        public override void OnAppearing()
        {
            Task.Run(Init).FireAndForget();
        }

        public ObservableCollection<TitleWithDetailModel> Items
        {
            get => _items;
            // The setter swaps the whole collection and raises PropertyChanged, so bound views
            // pick up the new instance.
            private set
            {
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        private void Init()
        {
            if (IsInProgress)
            {
                return;
            }

            IsInProgress = true;
            var tempItems = new List<TitleWithDetailModel>();
            // When there is no first sleep, both the first-sleep row and the duration row are left
            // out.
            var firstItem = _sleepRepository.GetFirstSleep(AppSettings.SelectedChildId);
            if (firstItem != null)
            {
                tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_FirstSleep, firstItem.StartTime.Date.ToString("dd MMMM yyyy")));
            }

            var lastItem = _sleepRepository.GetLastSleep(AppSettings.SelectedChildId);
            if (firstItem != null && lastItem != null)
            {
                // An open last sleep with no EndTime is measured from its start. The result is
                // floored: a first start of 1 March 22:00 and a last end of 3 March 07:00 give
                // 2.375 days, shown as 2.
                var days = Math.Floor(((lastItem.EndTime ?? lastItem.StartTime) - firstItem.StartTime).TotalDays);
                var diaryDurationString = $"{days} {StringManager.GetDaysDurationNominative((int)days)}";
                tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_DairyDuration, diaryDurationString));
            }

            // The total is the sum of the day and night queries rather than a third query.
            var dayCount = _sleepRepository.Count(x => x.ChildId == AppSettings.SelectedChildId && !x.IsNight);
            var nightCount = _sleepRepository.Count(x => x.ChildId == AppSettings.SelectedChildId && x.IsNight);
            var totalCount = dayCount + nightCount;
            tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_TotalSleepCount, totalCount.ToString()));
            tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_DaySleepCount, dayCount.ToString()));
            tempItems.Add(new TitleWithDetailModel(LocalizedResources.Reports_Common_NightSleepCount, nightCount.ToString()));
            // Only the collection swap is queued to the UI thread, and IsInProgress is cleared
            // straight after queueing, possibly before the swap has run.
            MainThread.BeginInvokeOnMainThread(delegate { Items = new ObservableCollection<TitleWithDetailModel>(tempItems); });
            IsInProgress = false;
        }
    }
}
