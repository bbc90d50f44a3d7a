/*
 * Lists the sleeps that carry one chosen tag, optionally limited to a start and end date, newest
 * first and grouped by month. Picking a tag in a single-selection popup, changing either date, or
 * pulling to refresh all call LoadAsync, which queries the sleep repository on a background thread
 * and replaces Items. The command handlers share the _isBusy flag so they don't overlap, and
 * _loadVersion lets only the latest load publish its results. Tapping a row stores that sleep's
 * start date in the cache service and opens the home screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Areas.Reports.Controls;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable AssignNullToNotNullAttribute

namespace BabySleepTracker.Areas.Reports.Controls.Tags
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagsReportRootView : ReportsControlBase
    {
        #region Constructor

        public TagsReportRootView()
        {
            InitializeComponent();
            InitTrialControl(ctrlTrial);

            // Both tag buttons share one command, so either opens the same popup.
            ctrlRefresh.Command = RefreshCommand;
            btnChooseTags.Command = ChooseTagsCommand;
            btnTags.Command = ChooseTagsCommand;
        }

        #endregion


        #region Services

        private readonly ISleepRepository _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
        private readonly ICacheService _cacheService = DependencyContainer.Current.Resolve<ICacheService>();
        /// <summary>
        /// Only the command handlers check this flag; the date setters call LoadAsync directly and
        /// rely on _loadVersion instead.
        /// </summary>
        private bool _isBusy;
        /// <summary>
        /// Incremented at the start of each LoadAsync. If load 1 is still running when a date
        /// change starts load 2, load 1 sees 1 != 2 when it finishes and drops its results.
        /// </summary>
        private int _loadVersion;

        #endregion


        #region Commands

        /// <summary>
        /// Each read builds a new command; the constructor reads each one once and assigns it to a
        /// control.
        /// </summary>
        private ICommand ChooseTagsCommand => CommandHelper.Create(OnChooseTags);
        private ICommand RefreshCommand => CommandHelper.Create(OnRefresh);
        private ICommand GoToSleepListCommand => CommandHelper.Create<TagsReportSleepCellItem>(OnGoToSleepList);

        private void OnGoToSleepList(TagsReportSleepCellItem arg)
        {
            if (_isBusy) return;
            _isBusy = true;

            // Hands the tapped sleep's start date to the cache service before navigating.
            _cacheService.SelectedDate = arg.StartDate;

            AppShell.Instance.OpenHomeScreen();


            _isBusy = false;
        }

        private async Task OnRefresh()
        {
            // Stops the pull spinner at once, so the reload itself runs without a refresh
            // indicator.
            ctrlRefresh.IsRefreshing = false;

            if (_isBusy) return;
            _isBusy = true;

            await LoadAsync();
            _isBusy = false;
        }

        private async Task OnChooseTags()
        {
            if (_isBusy) return;
            _isBusy = true;

            // With CanBeNull set, a confirmed null result casts to a null SelectedTag, and
            // LoadAsync then empties the list.
            var config = new SingleSelectionPopupConfig(LocalizedResources.Reports_TagDistribution_TagForSearch)
            {
                CellTemplate = new DataTemplate(typeof(TagSelectableCell)),
                CanBeNull = true
            };

            // Tags are offered in their Order, and the one whose DbId matches the current
            // selection starts checked.
            foreach (var item in InMemoryCache.Tags.Values.OrderBy(x => x.Order))
            {
                config.Items.Add(new SleepTagSelectableItem(item)
                {
                    IsSelected = item.DbId == SelectedTag?.Id
                });
            }

            var result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(config));
            if (result.IsConfirmed)
            {
                // The loading indicator covers only this reload, not loads triggered by the date
                // setters.
                ctrlLoading.IsRunning = true;
                SelectedTag = (SleepTagSelectableItem)result.Result;

                await LoadAsync();
                ctrlLoading.IsRunning = false;
            }

            _isBusy = false;
        }

        #endregion


        #region Bindable properties

        public DateTime? Start
        {
            get => _start;
            set
            {
                _start = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(StartString));
                // Every assignment reloads, even when the value is unchanged. The load is not
                // awaited, so overlapping loads are settled by _loadVersion.
                LoadAsync().FireAndForget();
            }
        }
        private DateTime? _start;

        public string StartString => Start?.ToString(DateFormats.dd_MMM_yyyy);

        public DateTime? End
        {
            get => _end;
            set
            {
                _end = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(EndString));
                // MaximumStartDate is derived from End, so its binding must be refreshed as well.
                OnPropertyChanged(nameof(MaximumStartDate));
                LoadAsync().FireAndForget();
            }
        }
        private DateTime? _end;

        public string EndString => End?.ToString(DateFormats.dd_MMM_yyyy);

        /// <summary>
        /// Keeps the start picker from going past the chosen end date, or past today when End is
        /// unset.
        /// </summary>
        public DateTime MaximumStartDate => End ?? NodaTimeHelper.Today;

        public DateTime MaximumEndDate => NodaTimeHelper.Today;

        public ObservableCollection<TagsReportSleepCellItem> Items
        {
            get => _items;
            private set
            {
                _items = value;
                OnPropertyChanged();
            }
        }
        private ObservableCollection<TagsReportSleepCellItem> _items = new ObservableCollection<TagsReportSleepCellItem>();

        public SleepTagSelectableItem SelectedTag
        {
            get => _selectedTag;

            private set
            {
                _selectedTag = value;
                OnPropertyChanged();
            }
        }
        private SleepTagSelectableItem _selectedTag;

        #endregion


        #region Load

        private async Task LoadAsync()
        {
            var version = ++_loadVersion;
            // The version is already bumped, so clearing the tag also discards any load still in
            // flight.
            if (SelectedTag == null)
            {
                Items = new ObservableCollection<TagsReportSleepCellItem>();
                return;
            }

            var sleeps = await Task.Run(() =>
            {
                // Tags is a separator-joined string of tag ids. The substring tests below run in
                // the query and can over-match: id 1 also matches "12".
                var tagIdString = SelectedTag.Id.ToString();
                var tagIdString2 = SelectedTag.Id + Const.Separator;

                var query = _sleepRepository.Table();

                if (Start != null) query = query.Where(x => x.StartTime >= Start.Value.Date);
                if (End != null)
                {
                    // Makes the end date inclusive: End 10 May 15:00 gives a bound of 11 May
                    // 00:00, so every sleep starting on 10 May is kept.
                    var endExclusive = End.Value.Date.AddDays(1);
                    query = query.Where(x => x.StartTime < endExclusive);
                }

                query = query.Where(x => x.Tags.Contains(tagIdString) || x.Tags.Contains(tagIdString2));

                // ToArray runs the query. Splitting on the separator then keeps only exact id
                // matches, so "12" no longer passes for id 1.
                return query.ToArray()
                    .Where(x => x.Tags.Split(new[] { Const.Separator }, StringSplitOptions.None).Contains(tagIdString))
                    .Select(unsafeStorage => _sleepRepository.ToDto(unsafeStorage)).ToArray();
            });

            // A newer load started while this one was running, so its results are stale.
            if (version != _loadVersion)
                return;

            var tmpItems = new List<TagsReportSleepCellItem>();
            var tmpMonthYear = string.Empty;
            // Flags the first item of each month-and-year run. For sleeps on 3 May, 1 May and 28
            // April, the 3 May and 28 April items start groups.
            foreach (var sleep in sleeps.OrderByDescending(x => x.StartTime))
            {
                var item = new TagsReportSleepCellItem(sleep)
                {
                    TapCommand = GoToSleepListCommand
                };

                if (string.IsNullOrEmpty(tmpMonthYear) || item.MonthAndYear != tmpMonthYear)
                {
                    item.IsFirstInGroup = true;
                    tmpMonthYear = item.MonthAndYear;
                }

                tmpItems.Add(item);
            }

            // Replacing the whole collection raises a single property change instead of one per
            // item.
            Items = new ObservableCollection<TagsReportSleepCellItem>(tmpItems);
        }

        #endregion


        /// <summary>
        /// Nothing loads on init; the list stays empty until a tag is chosen or a date is set.
        /// </summary>
        protected override Task InitAsync()
        {
            return Task.CompletedTask;
        }
    }
}
