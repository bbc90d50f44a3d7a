/*
 * Backs a page that creates or edits one day note with text, date and a light and a dark color.
 * OnAppearingAsync loads the note passed in navigation, keeps a clone in _original as the
 * baseline, and fills the fields. IsValid allows saving only when the fields differ from that
 * baseline. OnSave stores the note, settles a clash with another note on the same date, updates
 * InMemoryCache.DayStatuses, flags other pages for refresh and navigates back.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.DayNotes;
using BabySleepTracker.Data.Repositories.DayNotes;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.DayNotes.Editor
{
	public sealed class NoteEditorViewModel : ViewModelBase
	{
		#region Fields

		private readonly INoteRepository _noteRepository;

		private string _text;
		private string _colorLight;
		private string _colorDark;

		/// <summary>
		/// A DbId above zero marks an existing record; otherwise OnSave treats the note as new.
		/// </summary>
		private NoteDto _original = new NoteDto();

		private DateTime _date = NodaTimeHelper.Today;
		#endregion

		#region ctor

		public NoteEditorViewModel() => _noteRepository = DependencyContainer.Current.Resolve<INoteRepository>();

		#endregion

		#region Commands

		public ICommand ResetCommentCommand => CommandHelper.Create(OnResetComment);

		public ICommand SaveCommand => CommandHelper.Create(OnSave);

		public ICommand SelectLightColorCommand => CommandHelper.Create(OnSelectColor);

		public ICommand SelectDarkColorCommand => CommandHelper.Create(OnSelectDarkColor);

		#endregion

		#region OnCommand

		void OnResetComment() => Text = string.Empty;

		async Task OnSave()
		{
			if (!IsValid)
				return;
			if (InputTransparent)
				return;

			ShowAnimation();

			var noteForSave = new NoteDto
			{
				DbId = _original.DbId,
				Date = Date,
				ColorLight = ColorLight,
				ColorDark = ColorDark,
				Text = Text,
			};

			bool canSave = true;
			// A match can be a different record when the note is new or its date changed.
			var existNote = await Task.Run(() => _noteRepository.Find(x => x.Date == noteForSave.Date));
			if (existNote != null)
			{
				// An edited record whose date did not move finds itself and saves without a
				// prompt; any other match asks whether to overwrite it.
				canSave = _original.DbId > 0 && existNote.DbId == _original.DbId
					? canSave = true
					: await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.DayNotesPage_ExistDateWarning);

				// Reusing the found id makes AddOrUpdate overwrite that note. Example: note 5
				// moved from day A to day B, where note 8 exists; once confirmed, it is saved as
				// note 8.
				if (canSave)
					noteForSave.DbId = existNote.DbId;
			}

			if (canSave)
			{
				await Task.Run(() => _noteRepository.AddOrUpdate(noteForSave));
				// In that example, note 5 is deleted and day A's cache entry is removed, so no
				// stale copy remains.
				if (_original.DbId > 0 && noteForSave.DbId != _original.DbId)
				{
					await Task.Run(() => _noteRepository.Delete(_original.DbId));
					InMemoryCache.DayStatuses.Remove(_original.Date.Date);
				}

				// The cache is keyed by calendar day, so the time part of Date is ignored.
				InMemoryCache.DayStatuses[noteForSave.Date.Date] = new Infrastructure.Controls.LightDarkModel(ColorLight, ColorDark);

				NavigationHelper.Add("NotesListPage", NeedRefreshDataKey);
				NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
				NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
				NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);

				await Shell.Current.GoBack();
			}

			// This also runs when the overwrite is declined, which leaves the editor open with its
			// values.
			HideAnimation();
		}

		async Task OnSelectColor()
		{
			if (InputTransparent)
				return;

			// Save and both color commands return early while this is set, so no second action
			// starts until the picker closes.
			InputTransparent = true;
			var (result, color) = await PopupManager.ShowColorPickerAsync(ColorLight);
			if (result)
				ColorLight = color;
			InputTransparent = false;
		}

		async Task OnSelectDarkColor()
		{
			if (InputTransparent)
				return;

			InputTransparent = true;
			var (result, color) = await PopupManager.ShowColorPickerAsync(ColorDark);
			if (result)
				ColorDark = color;
			InputTransparent = false;
		}

		#endregion

		#region Properties

		public string Text
		{
			get => _text;
			set
			{
				SetProperty(ref _text, value);
				OnPropertyChanged(nameof(IsValid));
			}
		}
		public DateTime Date
		{
			get => _date;
			set
			{
				SetProperty(ref _date, value);
				OnPropertyChanged(nameof(IsValid));
			}
		}
		public DateTime MaximumDate => NodaTimeHelper.Today;
		public string ColorLight
		{
			get => _colorLight;
			private set
			{
				SetProperty(ref _colorLight, value);
				OnPropertyChanged(nameof(IsValid));
			}
		}
		public string ColorDark
		{
			get => _colorDark;
			private set
			{
				SetProperty(ref _colorDark, value);
				OnPropertyChanged(nameof(IsValid));
			}
		}

		/// <summary>
		/// If _original.Equals accepts a NoteDto built from the current fields, the note is not
		/// valid; that NoteDto carries no DbId.
		/// </summary>
		public bool IsValid => string.IsNullOrWhiteSpace(Text)
			? false
			: !_original.Equals(new NoteDto
			{
				Date = Date,
				Text = Text,
				ColorLight = ColorLight,
				ColorDark = ColorDark,
			});

		#endregion

		#region Overriden
		public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
		{
			// With no note in the parameters, a fresh NoteDto makes the editor start a new note.
			var target = ParseNavParameters(navParameters, NoteEditorPage.NoteKey, new NoteDto());
			_original = target.Clone();

			// Fields are set directly rather than through the setters, so IsValid is raised once
			// after all four are in place.
			_text = target.Text;
			OnPropertyChanged(nameof(Text));
			_date = target.Date;
			OnPropertyChanged(nameof(Date));
			_colorLight = target.ColorLight;
			OnPropertyChanged(nameof(ColorLight));
			_colorDark = target.ColorDark;
			OnPropertyChanged(nameof(ColorDark));

			OnPropertyChanged(nameof(IsValid));

			return base.OnAppearingAsync(navParameters);
		}
		#endregion
	}
}
