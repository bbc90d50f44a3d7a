/*
 * Edits one day note, made of text, a date and an optional day status, which arrives through a
 * navigation parameter. A clone of that note is the baseline, and IsModified compares the current
 * edits against it. Saving first looks for a note already stored on the chosen date. If that note
 * is a different one, the user must confirm, and the save then reuses its id. When an existing
 * note was moved onto that date, the old record is deleted. The in-memory status cache is then
 * updated, three list pages are flagged for refresh, and the page navigates back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Models.Db.DayNotes;
using BabySleepTracker.Data.Models.Dto.DayNotes;
using BabySleepTracker.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Core.Extensions;
using Xamarin.Core.Helpers;
using Xamarin.Core.Interfaces;
using Xamarin.Core.Logging;
using Xamarin.Core.Models;
using XamarinForms.Core.Extensions;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.Infrastructure.Navigation;
using XamarinForms.Core.Resources;
using XamarinForms.Core.ViewModels;

namespace BabySleepTracker.Areas.DayNotes.Editor
{
    public sealed class DayNoteEditorViewModel : ViewModelBase
    {
        private readonly IDayNoteRepository _dayNoteRepository;

        /// <summary>
        /// Baseline for IsModified. Its DbId decides which record is updated and whether the old
        /// record must be deleted.
        /// </summary>
        private DayNoteDto _original = new();

        private string _text;
        private DateTime _date = DateTime.Today;

        /// <summary>
        /// The code treats only the first selected item as the note's status.
        /// </summary>
        public ObservableCollection<SelectableItem<int>> DayStatuses { get; } = new();

        public DayNoteEditorViewModel()
        {
            _dayNoteRepository = DependencyContainer.Current.Resolve<IDayNoteRepository>();
            
            // Ids are the enum's int values, so a stored DayStatusInt can be matched back to an
            // item in OnAppearingAsync.
            DayStatuses.Add(new(((int)DayStatusEnum.Nap), DayStatusEnum.Nap.ToString(), false) { TapCommand = StatusChangedCommand });
            DayStatuses.Add(new(((int)DayStatusEnum.Sleepless), DayStatusEnum.Sleepless.ToString(), false) { TapCommand = StatusChangedCommand });
            DayStatuses.Add(new(((int)DayStatusEnum.SleepingAway), DayStatusEnum.SleepingAway.ToString(), false) { TapCommand = StatusChangedCommand });
        }

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // If the parameter is absent or null, a fresh DayNoteDto is used.
            var dayNote = ParseNavParameters(navParameters, DayNoteEditorPage.DayNoteKey, default(DayNoteDto))
                          ?? new DayNoteDto();

            // The copy keeps the baseline from sharing the caller's object.
            _original = dayNote.Clone();

            // Only stored notes fill the fields; a new note keeps today's date and no text. The
            // backing fields are set directly, so IsModified is raised only once, at the end.
            if (dayNote.DbId > 0)
            {
                _text = dayNote.Text;
                OnPropertyChanged(nameof(Text));
                
                _date = dayNote.Date;
                OnPropertyChanged(nameof(Date));

                if (dayNote.DayStatusInt.HasValue)
                {
                    // An unknown status id leaves every item unselected.
                    var status = DayStatuses.FirstOrDefault(x => x.Id == dayNote.DayStatusInt.Value);
                    if (status != null)
                    {
                        status.IsSelected = true;
                    }
                }
            }

            OnPropertyChanged(nameof(IsModified));
            return base.OnAppearingAsync(navParameters);
        }

        #region Commands

        /// <summary>
        /// A new command is built on each read. The constructor reads it once per status item.
        /// </summary>
        private ICommand StatusChangedCommand => CommandHelper.Create<ISelectable<int>>(OnStatusChanged);

        public ICommand ResetCommentCommand => CommandHelper.Create(OnResetComment);

        public ICommand SaveCommand => CommandHelper.Create(OnSave);

        #endregion

        #region Commands handlers

        private void OnStatusChanged(ISelectable<int> item)
        {
            if (item == null) return;

            // Blocks re-entry while the selection is being updated.
            if (InputTransparent) return;
            InputTransparent = true;
            
            item.SetNullableSelection(DayStatuses);
            OnPropertyChanged(nameof(IsModified));

            InputTransparent = false;
        }

        private void OnResetComment()
        {
            Text = string.Empty;
        }
        
        private async Task OnSave()
        {
            // Nothing happens when there are no edits or while input is blocked.
            if (!IsModified) return;
            if (InputTransparent) return;
            
            ShowAnimation();
            
            var noteForSave = new DayNoteDto
                {
                    DbId = _original.DbId,
                    Date = Date,
                    DayStatusInt = DayStatuses.FirstOrDefault(x => x.IsSelected)?.Id,
                    Text = Text
                };

            var canSave = true;
            // Example: note 5 is moved to a date that already holds note 8. The user confirms, and
            // note 8 is overwritten. Note 5 is then deleted and its old date is dropped from the
            // cache.
            var existNote = await Task.Run(() => _dayNoteRepository.Find(x => x.Date == noteForSave.Date));
            if (existNote != null)
            {
                if (existNote.DbId != _original.DbId)
                {
                    canSave = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                                                                       LocalizedResources.DayNotesPage_ExistDateWarning);
                }

                // When the stored note is the one being edited, canSave stays true and this
                // assignment changes nothing.
                if (canSave)
                {
                    noteForSave.DbId = existNote.DbId;
                }
            }

            if (canSave)
            {
                await Task.Run(() => _dayNoteRepository.AddOrUpdate(noteForSave));
                // Deletes only when an existing note was saved under another record's id.
                if (_original.DbId > 0 && noteForSave.DbId != _original.DbId)
                {
                    await Task.Run(() => _dayNoteRepository.Delete(_original.DbId));
                    // Cache keys are dates with the time stripped.
                    InMemoryCache.DayStatuses.Remove(_original.Date.Date);
                }
                InMemoryCache.DayStatuses[noteForSave.Date.Date] = noteForSave.DayStatus;

                // These keys tell the listed pages to reload their data when they are shown again.
                NavigationHelper.Add("NotesListPage", NeedRefreshDataKey);
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
                await Xamarin.Forms.Shell.Current.GoBack();
            }

            // Also runs when the user declines, so the editor stays open.
            HideAnimation();
        }

        #endregion

        #region Properties

        public string Text
        {
            get => _text;
            set
            {
                // IsModified is raised even when SetProperty finds no change.
                SetProperty(ref _text, value);
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public DateTime Date
        {
            get => _date;
            set
            {
                SetProperty(ref _date, value);
                OnPropertyChanged(nameof(IsModified));
            }
        }

        /// <summary>
        /// Re-evaluated on each read.
        /// </summary>
        public DateTime MaximumDate => DateTime.Today;

        public bool IsModified
        {
            get
            {
                // Empty text with no status counts as unmodified, so a blank note is never saved.
                if (string.IsNullOrWhiteSpace(Text) && !DayStatuses.Any(x => x.IsSelected)) return false;
                
                // DbId is left unset here. The result depends on DayNoteDto.Equals against the
                // baseline.
                var noteForSave = new DayNoteDto
                {
                    Date = Date,
                    Text = Text,
                    DayStatusInt = DayStatuses.FirstOrDefault(x => x.IsSelected)?.Id
                };
                return !_original.Equals(noteForSave);
            }
        }

        #endregion
    }
}
