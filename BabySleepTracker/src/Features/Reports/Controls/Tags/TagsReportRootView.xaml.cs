/*
 * Shows the sleeps that carry one chosen tag, optionally limited to a start and end date, newest
 * first and grouped by month. The user picks the tag in a single-selection popup. Confirming a
 * tag, pulling to refresh or changing either date reruns LoadAsync, which queries the sleep
 * repository on a background thread and replaces Items. The command handlers share _isBusy, so a
 * tap made while one is running is ignored. Tapping a sleep stores its start date in the cache
 * service and opens the home screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.Tags
{
	public partial class TagsReportRootView : ReportsControlBase
	{
		#region Fields

		private bool _isBusy;
		private readonly ISleepRepository _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
		private readonly ITagRepository _tagRepository = DependencyContainer.Current.Resolve<ITagRepository>();
		private readonly ICacheService _cacheService = DependencyContainer.Current.Resolve<ICacheService>();
		private DateTime? _start;
		private DateTime? _end;
		private SelectableCellWithColorItem _selectedTag;
		/// <summary>
		/// Each LoadAsync increments this before awaiting its query, and after the query it
		/// compares its own copy with this value.
		/// </summary>
		private int _loadVersion;
		private ObservableCollection<TagsReportSleepCellItem> _items = new ObservableCollection<TagsReportSleepCellItem>();
		#endregion

		#region Constructors

		public TagsReportRootView()
		{
			InitializeComponent();

			InitTrialControl(ctrlTrial);

			ctrlRefresh.Command = RefreshCommand;
			// Both tag buttons run the same command, so they share one _isBusy guard.
			btnChooseTags.Command = ChooseTagsCommand;
			btnTags.Command = ChooseTagsCommand;
		}
		#endregion

		#region Commands

		private ICommand ChooseTagsCommand => CommandHelper.Create(OnChooseTags);
		private ICommand RefreshCommand => CommandHelper.Create(OnRefresh);
		private ICommand GoToSleepListCommand => CommandHelper.Create<TagsReportSleepCellItem>(OnGoToSleepList);
		#endregion

		#region Private methods

		private void OnGoToSleepList(TagsReportSleepCellItem arg)
		{
			if (_isBusy)
			{
				return;
			}

			_isBusy = true;
			_cacheService.SelectedDate = arg.StartDate;
			AppShell.Instance.OpenHomeScreen();
			_isBusy = false;
		}

		private async Task OnRefresh()
		{
			// The pull indicator is cleared at once, even when a busy view ignores the pull.
			ctrlRefresh.IsRefreshing = false;
			if (_isBusy)
			{
				return;
			}

			_isBusy = true;
			await LoadAsync();
			_isBusy = false;
		}

		#endregion

		#region Private methods

		private async Task OnChooseTags()
		{
			if (_isBusy)
			{
				return;
			}

			_isBusy = true;

			var config = new SingleSelectionPopupConfig(LocalizedResources.Reports_TagDistribution_TagForSearch)
			{
				CellTemplate = new DataTemplate(typeof(SelectableCellWithColor)),
				CanBeNull = true
			};


			IEnumerable<SleepTagDto> tags = await Task.Run(() => _tagRepository.GetOrdered());
			foreach (SleepTagDto tag in tags)
			{
				var tagDto = new SelectableCellWithColorDto(tag);
				config.Items.Add(new SelectableCellWithColorItem(tagDto)
				{
					IsSelected = tag.DbId == SelectedTag?.Id
				});
			}


			PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(config));
			if (result.IsConfirmed)
			{
				// The spinner and the reload run only for a confirmed choice. A cancelled popup
				// leaves SelectedTag and Items as they were.
				ctrlLoading.IsRunning = true;
				// A null result gives a null SelectedTag, and LoadAsync then empties the list.
				SelectedTag = (SelectableCellWithColorItem)result.Result;
				await LoadAsync();
				ctrlLoading.IsRunning = false;
			}

			_isBusy = false;
		}
		#endregion

		#region Public properties

		public DateTime? Start
		{
			get => _start;
			set
			{
				_start = value;
				OnPropertyChanged();
				OnPropertyChanged(nameof(StartString));
				// Every change to the range reloads without awaiting, so loads can overlap. Only
				// the most recently started one sets Items.
				LoadAsync().FireAndForget();
			}
		}

		public string StartString => Start.HasValue ? I18nHelper.DateMedium(Start.Value) : string.Empty;


		public DateTime? End
		{
			get => _end;
			set
			{
				_end = value;
				OnPropertyChanged();
				OnPropertyChanged(nameof(EndString));
				// The start picker's upper bound depends on End, so it is refreshed with it.
				OnPropertyChanged(nameof(MaximumStartDate));
				LoadAsync().FireAndForget();
			}
		}

		public string EndString => End.HasValue ? I18nHelper.DateMedium(End.Value) : string.Empty;

		/// <summary>
		/// With no end date, the start date can go up to today.
		/// </summary>
		public DateTime MaximumStartDate => End ?? NodaTimeHelper.Today;
		public DateTime MaximumEndDate => NodaTimeHelper.Today;

		public ObservableCollection<TagsReportSleepCellItem> Items { get => _items; private set=>SetProperty(ref _items, value); }

		public SelectableCellWithColorItem SelectedTag
		{
			get => _selectedTag;
			private set => SetProperty(ref _selectedTag, value);
		}

		#endregion

		#region Private methods

		private async Task LoadAsync()
		{
			var version = ++_loadVersion;
			// The version was already incremented, so clearing the tag also stops any load in
			// flight from later overwriting this empty list.
			if (SelectedTag == null)
			{
				Items = new ObservableCollection<TagsReportSleepCellItem>();
				return;
			}

			SleepDto[] sleeps = await Task.Run(() =>
			{
				var tagIdString = SelectedTag.SyncId;
				var tagIdString2 = SelectedTag.SyncId + OtherConstant.Separator;
				var query = _sleepRepository.Table();
				if (Start.HasValue)
				{
					// Only the calendar day of Start is used, so every sleep on that day qualifies
					// whatever its time.
					query = query.Where(x => x.StartTime >= Start.Value.Date);
				}

				if (End.HasValue)
				{
					// Sleeps starting any time on the End day are included.
					var endExclusive = End.Value.Date.AddDays(1);
					query = query.Where(x => x.StartTime < endExclusive);
				}

				// A sleep's Tags column is text that holds tag ids, matched here either as the
				// bare id or as the id followed by the separator. This substring match narrows
				// the rows, and the ids are then compared exactly.
				query = query.Where(x => x.Tags.Contains(tagIdString) || x.Tags.Contains(tagIdString2));
				// The split keeps a tag id from matching a longer id that begins with it. For
				// example, ids "ab" and "abc": a Tags value holding "abc", the separator and "x"
				// contains "ab" and so passes the row filter. Its split parts are "abc" and "x",
				// so "ab" is rejected.
				return query.AsEnumerable()
					.Where(x => x.Tags.Split(new[] { OtherConstant.Separator }, StringSplitOptions.None).Contains(tagIdString))
					.Select(x => _sleepRepository.ToDto(x)).ToArray();
			});

			// For example, a date change starts load 1 and a second change starts load 2 before
			// load 1 ends. Load 1 then sees 1 != 2 and returns without touching Items.
			if (version != _loadVersion)
			{
				return;
			}

			List<TagsReportSleepCellItem> items = new List<TagsReportSleepCellItem>();
			var month = string.Empty;

			foreach (SleepDto sleep in sleeps.OrderByDescending(x => x.Start))
			{
				var item = new TagsReportSleepCellItem(sleep)
				{
					TapCommand = GoToSleepListCommand
				};
				// Because the list is sorted newest first, each month forms one unbroken run. For
				// sleeps in May, May and April, the first May item and the April item are flagged.
				if (string.IsNullOrEmpty(month) || item.MonthAndYear != month)
				{
					item.IsFirstInGroup = true;
					month = item.MonthAndYear;
				}

				items.Add(item);
			}

			// Replacing the whole collection raises one property change instead of one per item.
			Items = new ObservableCollection<TagsReportSleepCellItem>(items);
		}
		#endregion

		#region Overrided methods

		protected override Task InitAsync()
		{
			// Nothing loads on init. Data appears only after a tag is chosen.
			return Task.CompletedTask;
		}
		#endregion
	}
}
