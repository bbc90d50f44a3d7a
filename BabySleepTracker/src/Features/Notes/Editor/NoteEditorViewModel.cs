/*
 * Edits or creates the note for one day. OnAppearingAsync loads a note from the navigation
 * parameters, keeps a clone as the baseline and fills the text, date and light and dark colors.
 * Every setter re-raises IsValid, which compares the current inputs with that baseline. Save looks
 * for a stored note on the same day, asks before overwriting a different one, and writes through
 * the repository. It then updates the day-status cache, marks four pages for refresh and navigates
 * back, while the color commands use InputTransparent to block overlapping pickers.
 */
using BabySleepTracker.Features.Events.EventList;
using BabySleepTracker.Features.Sleeps.SleepList.Pages;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Dto.DayNotes;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Notes.Editor
{
    public sealed class NoteEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Baseline for the edit: IsValid compares against it and Save takes its DbId; it is
        /// replaced on every OnAppearingAsync.
        /// </summary>
        private NoteDto _original = new NoteDto();
        private readonly INoteRepository _noteRepository = DependencyContainer.Current.Resolve<INoteRepository>();
        private string _textInput;
        private DateTime _date = NodaTimeHelper.Today;
        private string _colorLight;
        private string _colorDark;


        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            var selectedNote = ParseNavParameters(navParameters, NoteEditorPage.NoteKey, new NoteDto());
            this._original = selectedNote.Clone();

            // Backing fields are assigned directly so no IsValid notification fires while the
            // fields are half loaded; a single IsValid notification follows once all four are set.
            this._textInput = selectedNote.Text;
            this.OnPropertyChanged(nameof(this.TextInput));
            this._date = selectedNote.Date;
            this.OnPropertyChanged(nameof(this.Date));
            this._colorLight = selectedNote.ColorLight;
            this.OnPropertyChanged(nameof(this.ColorLight));
            this._colorDark = selectedNote.ColorDark;
            this.OnPropertyChanged(nameof(this.ColorDark));
            this.OnPropertyChanged(nameof(this.IsValid));
            return base.OnAppearingAsync(navParameters);
        }

        public string TextInput
        {
            get => this._textInput;
            set
            {
                SetProperty(ref this._textInput, value);
                OnPropertyChanged(nameof(this.IsValid));
            }
        }

        public DateTime Date
        {
            get => this._date;
            set
            {
                SetProperty(ref this._date, value);
                OnPropertyChanged(nameof(this.IsValid));
            }
        }

        /// <summary>
        /// Caps the date picker at today, so a note cannot be dated in the future.
        /// </summary>
        public DateTime MaximumDate => NodaTimeHelper.Today;

        /// <summary>
        /// Each get builds a fresh command through CommandHelper.Create.
        /// </summary>
        public ICommand ResetCommentCommand => CommandHelper.Create(this.OnResetComment);
        public ICommand SaveCommand => CommandHelper.Create(this.OnSave);
        public ICommand SelectLightColorCommand => CommandHelper.Create(this.OnSelectColor);
        public ICommand SelectDarkColorCommand => CommandHelper.Create(this.OnSelectDarkColor);

        public string ColorLight
        {
            get => this._colorLight;
            private set
            {
                SetProperty(ref this._colorLight, value);
                OnPropertyChanged(nameof(this.IsValid));
            }
        }

        public string ColorDark
        {
            get => this._colorDark;
            private set
            {
                SetProperty(ref this._colorDark, value);
                OnPropertyChanged(nameof(this.IsValid));
            }
        }

        /// <summary>
        /// False for null, empty or whitespace text. Otherwise true only when the inputs differ
        /// from the baseline under NoteDto.Equals, so an untouched existing note cannot be saved.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.TextInput))
                {
                    return false;
                }

                var dateInput = new NoteDto
                                {
                                    Date = this.Date,
                                    Text = this.TextInput,
                                    ColorLight = this.ColorLight,
                                    ColorDark = this.ColorDark
                };
                var isEqual = this._original.Equals(dateInput);
                return !isEqual;

            }
        }

        /// <summary>
        /// Clearing the text also makes IsValid false, which disables saving.
        /// </summary>
        private void OnResetComment()
        {
            this.TextInput = string.Empty;
        }

        private async Task OnSave()
        {
            if (!this.IsValid)
            {
                return;
            }

            // InputTransparent is also set while a color picker is open, so saving is ignored
            // until it closes.
            if (this.InputTransparent)
            {
                return;
            }

            this.ShowAnimation();

            var noteForSave = new NoteDto
                              {
                                  DbId = this._original.DbId,
                                  Date = this.Date.Date,
                                  ColorLight = this.ColorLight,
                                  ColorDark = this.ColorDark,
                                  Text = this.TextInput
                              };

            var canSave = true;
            // Find runs on a background thread through Task.Run, keeping the UI responsive.
            var existNote = await Task.Run(() => this._noteRepository.Find(x => x.Date == noteForSave.Date.Date));
            if (existNote != null)
            {
                // Only the note being edited saves over its own row without asking; replacing
                // another note on that date needs the user's confirmation.
                var confirm = existNote.DbId == this._original.DbId;
                if (!confirm)
                {
                    confirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.DayNotesPage_ExistDateWarning);
                }

                // If the user declines, nothing is written, the page stays open and only
                // HideAnimation runs.
                canSave = confirm;

                if (canSave)
                {
                    // Taking the existing row's DbId makes AddOrUpdate overwrite that row. For
                    // example, if note 5 is moved to a day that holds note 8 and the user
                    // confirms, the note is saved as 8 and row 5 is deleted below.
                    noteForSave.DbId = existNote.DbId;
                }
            }


            if (canSave)
            {
                this._noteRepository.AddOrUpdate(noteForSave, true);
                // A note moved onto another note's row leaves its old day.
                if (this._original.DbId > 0 && noteForSave.DbId != this._original.DbId)
                {
                    this._noteRepository.Delete(this._original.DbId, true);
                }
                // The cache is keyed by the day without its time, matching how the note is stored.
                NoteRepository.DayStatusesCache[noteForSave.Date.Date] = new LightDarkModel(this.ColorLight, this.ColorDark);

                NavigationHelper.Add(nameof(Notes.List.NotesListPage), NeedRefreshDataKey);
                NavigationHelper.Add(nameof(SleepListPage), NeedRefreshDataKey);
                NavigationHelper.Add(nameof(EventListPage), NeedRefreshDataKey);
                NavigationHelper.Add(nameof(Stats.Views.SleepStatsPage), NeedRefreshDataKey);

                // The page navigates back before the animation is hidden.
                await Shell.Current.GoBack();
            }

            this.HideAnimation();
        }

        private async Task OnSelectColor()
        {
            if (this.InputTransparent)
            {
                return;
            }

            // InputTransparent acts as a busy flag shared by both color commands and OnSave, so
            // only one picker can be open at a time.
            this.InputTransparent = true;
            var result = await PopupManager.ShowColorPickerAsync(this.ColorLight, this.TextInput);
            // The picker returns a confirm flag and a color; on cancel the current color is kept.
            var (confirm, newColor) = result;
            if (confirm)
            {
                this.ColorLight = newColor;
            }

            this.InputTransparent = false;
        }

        private async Task OnSelectDarkColor()
        {
            if (this.InputTransparent)
            {
                return;
            }

            // Same guard and flow as the light color picker, applied to ColorDark.
            this.InputTransparent = true;
            var result = await PopupManager.ShowColorPickerAsync(this.ColorDark, this.TextInput);
            var (confirm, newColor) = result;
            if (confirm)
            {
                this.ColorDark = newColor;
            }

            this.InputTransparent = false;
        }
    }
}
