/*
 * Drives the editor page for one sleep norm. OnAppearingAsync loads the norm once and adds a row
 * for each duration that has a value. The "Add" box opens a popup listing the durations that have
 * no row yet. OnSave checks the input in stages, rejects month ranges that overlap another stored
 * norm, writes a clone of the norm with the rows' values in minutes, marks three pages for refresh
 * and goes back. InputTransparent serves as the busy flag that all the tap handlers share.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Norms.Editor.Models;
using BabySleepTracker.Features.Norms.Editor.ViewModels.Items;
using BabySleepTracker.Features.Norms.NormsEditor;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Norms.Editor.ViewModels
{
    /// <summary>
    /// Edits one sleep norm: its month range and a min/max row for each duration norm. The norms
    /// list hands over a clone under SleepNormKey; with none a new norm is made.
    /// </summary>
    public sealed class NormsEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// The order of this array sets the order in which rows are loaded and offered. OnSave
        /// writes every type listed here, so a type with no row is cleared in the saved norm.
        /// </summary>
        private static readonly NormInputTypeEnum[] TimeInputTypes =
        {
            NormInputTypeEnum.NightSleepDuration,
            NormInputTypeEnum.DaySleepDuration,
            NormInputTypeEnum.TotalWakeDuration,
            NormInputTypeEnum.DayWakeDuration,
            NormInputTypeEnum.NightWakeDuration
        };

        private readonly ISleepNormRepository _sleepNormRepository = DependencyContainer.Current.Resolve<ISleepNormRepository>();

        /// <summary>
        /// Replaced on first appearing. Its DbId keeps the norm out of its own overlap check, and
        /// OnSave edits a Clone of it, so this instance is never changed.
        /// </summary>
        private SleepNormDto _original = new SleepNormDto();
        /// <summary>
        /// Month bounds are kept as text so the fields can be empty; they are parsed only in
        /// OnSave.
        /// </summary>
        private string _monthMin;
        private string _monthMax;

        public NormsEditorViewModel()
        {
            // The add box is built once, and tapping it runs OnAddNorm.
            EmptyItem = new NormEditorInputEmptyCellItem { TapCommand = AddNormCommand };
        }

        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Without this guard, coming back to the page would reload the norm and add every row
            // a second time.
            if (!IsInitCompleted)
            {
                IsInitCompleted = true;

                // A new SleepNormDto is passed as the fallback for when the SleepNormKey parameter
                // is absent.
                _original = ParseNavParameters(navParameters, NormsEditorPage.SleepNormKey, new SleepNormDto());
                // A new norm shows empty month fields rather than its default numbers.
                MonthMin = _original.IsNew ? string.Empty : _original.MonthMin.ToString();
                MonthMax = _original.IsNew ? string.Empty : _original.MonthMax.ToString();

                foreach (var inputType in TimeInputTypes)
                {
                    var (min, max) = GetValues(_original, inputType);
                    // A row appears when either bound passes IsGreatThanZero. Day sleep of 0 and 0
                    // gives no row. A minimum of 0 with a maximum of 90 minutes gives a row, but
                    // OnSave rejects it with the zero error until the minimum is changed.
                    if (min.IsGreatThanZero() || max.IsGreatThanZero())
                        AddItem(inputType, min, max);
                }
            }

            return base.OnAppearingAsync(navParameters);
        }

        public ObservableCollection<NormEditorInputTimeCellItem> Items { get; } = new ObservableCollection<NormEditorInputTimeCellItem>();

        public NormEditorInputEmptyCellItem EmptyItem { get; }

        public string MonthMin
        {
            get => _monthMin;
            set => SetProperty(ref _monthMin, value);
        }

        public string MonthMax
        {
            get => _monthMax;
            set => SetProperty(ref _monthMax, value);
        }

        public ICommand SaveCommand => CommandHelper.Create(OnSave);

        private ICommand AddNormCommand => CommandHelper.Create(OnAddNorm);

        /// <summary>
        /// Each row gets this command and passes itself as the parameter. A removed row's duration
        /// is stored empty on save.
        /// </summary>
        private ICommand RemoveCommand => CommandHelper.Create<NormEditorInputTimeCellItem>(item => Items.Remove(item));

        private async Task OnAddNorm()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            // Only the norms not yet on the page are offered; the popup returns the chosen label.
            var config = new ContextMenuPopupConfig(LocalizedResources.Norms_Editor);
            // Only types with no row are offered. With rows for night and day sleep, the three
            // wake types remain.
            var free = TimeInputTypes.Where(x => Items.All(item => item.InputType != x)).ToArray();
            foreach (var inputType in free)
                config.Items.Add(new ContextMenuSelectableItem(L10nHelper.GetNormLocalization(inputType)));

            var value = await PopupManager.ShowContextMenu(config);
            // The popup returns a label, so it is matched back against each free type's
            // localisation. A dismissed popup or an unmatched label adds nothing. If two types
            // shared a label, the first would win.
            var chosen = free.Where(x => L10nHelper.GetNormLocalization(x) == value).ToArray();
            // The new row starts with null bounds, which OnSave reports as empty until both are
            // filled.
            if (chosen.Any())
                AddItem(chosen[0], null, null);

            InputTransparent = false;
        }

        private async Task OnSave()
        {
            if (InputTransparent)
                return;

            // Empty input is checked first. int.TryParse fails on an empty month field, just as it
            // does on any text that is not a number.
            if (!int.TryParse(MonthMin, out var monthMin) || !int.TryParse(MonthMax, out var monthMax)
                || Items.Any(x => x.MinValue is null || x.MaxValue is null))
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Norms_Editor_Error_Empty);
                return;
            }

            // Zero comes second, so a zero bound gets this message rather than the silent
            // invalid-row exit below.
            if (Items.Any(x => x.MinValue == TimeSpan.Zero || x.MaxValue == TimeSpan.Zero))
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Norms_Editor_Error_Equals);
                return;
            }

            // A maximum below its minimum is shown in the error colour and is not saved.
            if (Items.Any(x => !x.IsUserInputValid) || monthMin > monthMax)
                return;

            // The busy flag is held only from here, after the checks that need no storage.
            InputTransparent = true;
            ShowAnimation();

            // Age ranges of different norms may not overlap.
            var others = await Task.Run(() => _sleepNormRepository.All());
            // Two inclusive month ranges overlap when each starts no later than the other ends.
            // With a stored 3–6, a new 6–9 overlaps at month 6, while 7–9 does not.
            if (others.Any(x => x.DbId != _original.DbId && x.MonthMin <= monthMax && monthMin <= x.MonthMax))
            {
                // The animation and flag are undone before the error popup, so the page can be
                // edited again afterwards.
                HideAnimation();
                InputTransparent = false;
                await PopupManager.ShowErrorAsync(LocalizedResources.SleepNormsEditor_Error_Intersection);
                return;
            }

            var norm = _original.Clone();
            norm.MonthMin = monthMin;
            norm.MonthMax = monthMax;
            foreach (var inputType in TimeInputTypes)
            {
                var item = Items.FirstOrDefault(x => x.InputType == inputType);
                // A type with no row gets null min and max, which SetValues stores as null
                // minutes.
                SetValues(norm, inputType, item?.MinValue, item?.MaxValue);
            }

            // The repository write runs off the UI thread, just like the read above.
            await Task.Run(() => _sleepNormRepository.AddOrUpdate(norm));

            // NeedRefreshDataKey is registered for the list, sleep and stats pages by name, since
            // all three show data built from the norms.
            NavigationHelper.Add("NormsListPage", NeedRefreshDataKey);
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);

            HideAnimation();
            InputTransparent = false;
            // The flag is cleared before going back, so it is not left set on this view model.
            await Shell.Current.GoBack();
        }

        private void AddItem(NormInputTypeEnum inputType, TimeSpan? min, TimeSpan? max)
        {
            // Every row shares the same remove command.
            Items.Add(new NormEditorInputTimeCellItem(inputType, min, max) { RemoveCommand = RemoveCommand });
        }

        /// <summary>
        /// The default arm returns zero for both bounds, so an unknown type never produces a row on
        /// load.
        /// </summary>
        private static (TimeSpan Min, TimeSpan Max) GetValues(SleepNormDto norm, NormInputTypeEnum inputType) => inputType switch
        {
            NormInputTypeEnum.NightSleepDuration => (norm.NightSleepDurationMin, norm.NightSleepDurationMax),
            NormInputTypeEnum.DaySleepDuration => (norm.DaySleepDurationMin, norm.DaySleepDurationMax),
            NormInputTypeEnum.TotalWakeDuration => (norm.WakeDurationMin, norm.WakeDurationMax),
            NormInputTypeEnum.DayWakeDuration => (norm.DayWakeDurationMin, norm.DayWakeDurationMax),
            NormInputTypeEnum.NightWakeDuration => (norm.NightWakeDurationMin, norm.NightWakeDurationMax),
            _ => (TimeSpan.Zero, TimeSpan.Zero)
        };

        /// <summary>
        /// A norm without a row is stored empty (null minutes).
        /// </summary>
        private static void SetValues(SleepNormDto norm, NormInputTypeEnum inputType, TimeSpan? min, TimeSpan? max)
        {
            // The cast drops fractions of a minute: 1 h 30 min 40 s becomes 90, not 91.
            int? minMinutes = min is null ? null : (int)min.Value.TotalMinutes;
            int? maxMinutes = max is null ? null : (int)max.Value.TotalMinutes;
            // A type missing from this switch leaves the norm unchanged.
            switch (inputType)
            {
                case NormInputTypeEnum.NightSleepDuration:
                    norm.NightSleepDurationMinMinutes = minMinutes;
                    norm.NightSleepDurationMaxMinutes = maxMinutes;
                    break;
                case NormInputTypeEnum.DaySleepDuration:
                    norm.DaySleepDurationMinMinutes = minMinutes;
                    norm.DaySleepDurationMaxMinutes = maxMinutes;
                    break;
                case NormInputTypeEnum.TotalWakeDuration:
                    norm.WakeDurationMinMinutes = minMinutes;
                    norm.WakeDurationMaxMinutes = maxMinutes;
                    break;
                case NormInputTypeEnum.DayWakeDuration:
                    norm.DayWakeDurationMinMinutes = minMinutes;
                    norm.DayWakeDurationMaxMinutes = maxMinutes;
                    break;
                case NormInputTypeEnum.NightWakeDuration:
                    norm.NightWakeDurationMinMinutes = minMinutes;
                    norm.NightWakeDurationMaxMinutes = maxMinutes;
                    break;
            }
        }
    }
}
