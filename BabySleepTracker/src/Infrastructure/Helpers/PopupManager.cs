/*
 * Shows the app's dialogs and pick-lists and turns the user's answer into an awaitable result.
 * Result-bearing popups get a TaskCompletionSource through InitCompletion. The page is pushed onto
 * the Rg.Plugins.Popup stack on a thread-pool task, and the caller awaits the source, which the
 * page completes with a PopupResult whose IsConfirmed says whether the answer was accepted. Error,
 * information and confirmation dialogs use the native DisplayAlert on iOS and a popup page on
 * other platforms. The selection helpers build item lists from repository caches, mark the current
 * values as selected and map the confirmed item back to an id, offset or colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NodaTime;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class PopupManager
    {
        /// <summary>
        /// Removes each page on the popup stack in turn. The stack is copied to an array first, so
        /// removing pages does not change the sequence being iterated. Any exception is logged and
        /// swallowed: callers carry on, and pages after a failed removal stay open.
        /// </summary>
        public static async Task ClosePopupsAsync()
        {
            try
            {
                var popups = PopupNavigation.Instance.PopupStack.ToArray();
                foreach (var popup in popups)
                {
                    await PopupNavigation.Instance.RemovePageAsync(popup);
                }
            }
            catch (Exception exception)
            {
                LogService.Current.Error(exception);
            }
        }

        /// <summary>
        /// Wires the page to a fresh completion source and returns that source's task, which
        /// finishes only when the page completes it, not when the push ends. The push is started
        /// without being awaited, so a failure inside PushAsync does not reach the caller through
        /// this task.
        /// </summary>
        public static Task<PopupResult<T>> ShowPopupAsync<T>(PopupBaseWithResult<T> page)
        {
            var tcs = new TaskCompletionSource<PopupResult<T>>();
            page.InitCompletion(tcs);

            Task.Run(() => PopupNavigation.Instance.PushAsync(page));

            return tcs.Task;
        }

        public static Task ShowErrorAsync(string message) => ShowErrorAsync(new ErrorPopupConfig(message));

        /// <summary>
        /// On iOS the returned task ends when the native alert is dismissed. On other platforms it
        /// waits briefly and then ends as soon as the error popup has been pushed, not when the
        /// popup is closed.
        /// </summary>
        public static async Task ShowErrorAsync(ErrorPopupConfig config)
        {
            if (DeviceHelper.IsIos)
            {
                await Application.Current.MainPage.DisplayAlert(config.Title, config.Message, config.AcceptText);
            }
            else
            {
                await Task.Delay(250);
                var popup = new Features.Popups.Common.ErrorPopup(config);

                await PopupNavigation.Instance.PushAsync(popup);
            }
        }

        public static Task ShowInformationAsync(string title, string message) =>
            ShowInformationAsync(new InformationPopupConfig(title, message));

        /// <summary>
        /// Uses the same platform split as ShowErrorAsync, with an information popup in place of
        /// the error popup.
        /// </summary>
        public static async Task ShowInformationAsync(InformationPopupConfig config)
        {
            if (DeviceHelper.IsIos)
            {
                await Application.Current.MainPage.DisplayAlert(config.Title, config.Message, config.AcceptText);
            }
            else
            {
                await Task.Delay(250);
                var popup = new Features.Popups.Common.InformationPopup(config);

                await PopupNavigation.Instance.PushAsync(popup);
            }
        }

        public static Task<bool> ShowConfirmationAsync(string title, string message) =>
            ShowConfirmationAsync(new ConfirmationPopupConfig(title, message));

        /// <summary>
        /// Returns true only when the user accepts. On iOS, DisplayAlert yields true for the accept
        /// button. Elsewhere the popup's Result counts only when IsConfirmed, so a dismissed popup
        /// gives false whatever Result holds.
        /// </summary>
        public static async Task<bool> ShowConfirmationAsync(ConfirmationPopupConfig config)
        {
            var result = false;
            if (DeviceHelper.IsIos)
            {
                result = await Application.Current.MainPage.DisplayAlert(
                    config.Title,
                    config.Message,
                    config.AcceptText,
                    config.CancelText);
            }
            else
            {
                var popup = new Features.Popups.Common.ConfirmationPopup(config);
                var tcs = new TaskCompletionSource<PopupResult<bool>>();
                popup.InitCompletion(tcs);

                Task.Run(() => PopupNavigation.Instance.PushAsync(popup));

                var popupContentResult = await tcs.Task;

                if (popupContentResult.IsConfirmed)
                {
                    result = popupContentResult.Result;
                }
            }

            return result;
        }

        /// <summary>
        /// Clears any open popups before showing the menu and again after the choice. Returns the
        /// Text of the chosen item, or an empty string when the menu was not confirmed. Callers
        /// match this text against item labels.
        /// </summary>
        public static async Task<string> ShowContextMenu(ContextMenuPopupConfig config)
        {
            var result = string.Empty;

            await ClosePopupsAsync();

            // There is a small delay on Android between the closing of the pop-up window and the opening of the next one.
            if (DeviceHelper.IsAndroid)
            {
                await Task.Delay(250);
            }

            var popup = new Features.Popups.Common.ContextMenuPopup(config);
            var tcs = new TaskCompletionSource<PopupResult<IContextMenuItem>>();
            popup.InitCompletion(tcs);

            Task.Run(() => PopupNavigation.Instance.PushAsync(popup));

            var popupContentResult = await tcs.Task;

            if (popupContentResult.IsConfirmed)
            {
                result = popupContentResult.Result.Text;
            }

            await ClosePopupsAsync();

            return result;
        }

        /// <summary>
        /// Offers to open the app's system settings page and does nothing if the user cancels.
        /// </summary>
        public static async Task ShowNoPermissionPopupAsync(string message)
        {
            if (await ShowConfirmationAsync(new ConfirmationPopupConfig(LocalizedResources.Error, message)
                    {AcceptText = LocalizedResources.GoToSettings, CancelText = LocalizedResources.Cancel_Verb}))
            {
                AppInfo.ShowSettingsUI();
            }
        }

        /// <summary>
        /// Builds one entry per distinct UTC offset in use at the current instant; the HashSet
        /// merges zones that share an offset. Entries are sorted ascending, so -05:00 comes before
        /// +00:00 and +03:00, and the entry equal to selectedTimeZone is preselected. Returns
        /// (false, TimeSpan.Zero) when the popup is not confirmed.
        /// </summary>
        public static async Task<(bool, TimeSpan)> ShowTimeZonePopupAsync(TimeSpan selectedTimeZone)
        {
            var canonicalTimeZoneOffsets = new HashSet<TimeSpan>();
            foreach (var canonicalTimeZoneOffset in NodaTimeHelper.GetCanonicalOffsets(DateTime.UtcNow))
            {
                canonicalTimeZoneOffsets.Add(canonicalTimeZoneOffset);
            }

            var config = new SingleSelectionPopupConfig(LocalizedResources.TimeZone_Default);
            foreach (var timeSpan in canonicalTimeZoneOffsets.OrderBy(x => x))
            {
                var isSelected = timeSpan == selectedTimeZone;
                var text = TimeZoneHelper.TimeZoneToString(timeSpan);
                config.Items.Add(new SelectableItem<TimeSpan>(timeSpan, text, isSelected));
            }

            var result = await ShowPopupAsync(new Features.Popups.Common.SingleSelectionPopup(config));
            if (result.IsConfirmed)
            {
                // The confirmed item is read as ISelectable<TimeSpan>, and its Id is the chosen
                // offset.
                var selectedTimeSpan = (result.Result as ISelectable<TimeSpan>)!.Id;
                return (true, selectedTimeSpan);
            }

            return (false, TimeSpan.Zero);
        }

        /// <summary>
        /// Lists every cached place and preselects the one whose key equals placeId. CanBeNull is
        /// set on the config, and the item read back may be null, which gives (true, null).
        /// Cancelling gives (false, string.Empty), so callers must check the flag before using the
        /// id.
        /// </summary>
        public static async Task<(bool, string?)> ShowPlacesPopupAsync(string placeId)
        {
            var config =
                new SingleSelectionPopupConfig(LocalizedResources.SleepPlace)
                {
                    CellTemplate = new DataTemplate(typeof(SelectableCellWithColor)),
                    CanBeNull = true
                };

            foreach (var (key, dto) in PlaceRepository.Cache)
            {
                var popupItem = new SelectableCellWithColorItem(new SelectableCellWithColorDto(dto))
                {
                    IsSelected = key == placeId
                };

                config.Items.Add(popupItem);
            }

            var result = await ShowPopupAsync(new Features.Popups.Common.SingleSelectionPopup(config));
            if (result.IsConfirmed)
            {
                var selectedItem = result.Result as SelectableCellWithColorItem;
                return (true, selectedItem?.SyncId);
            }

            return (false, string.Empty);
        }

        /// <summary>
        /// Lists every cached tag, preselects those in tagIds, and returns the confirmed ids
        /// ordered by each item's Tag.
        /// </summary>
        public static async Task<(bool, IEnumerable<string>)> ShowTagsPopupAsync(IReadOnlyList<string> tagIds)
        {
            var config =
                new MultiSelectionPopupConfig(LocalizedResources.TagsSelection_Title)
                {
                    CellTemplate = new DataTemplate(typeof(SelectableCellWithColor))
                };

            foreach (var (key, dto) in TagRepository.Cache)
            {
                var popupItem = new SelectableCellWithColorItem(new SelectableCellWithColorDto(dto))
                {
                    IsSelected = tagIds.Any(x => x == key)
                };

                config.Items.Add(popupItem);
            }

            // We must maintain the sequence of elements after selections
            for (var i = 0; i < tagIds.Count; ++i)
            {
                // Each tag already in tagIds gets its index there as Tag; for tagIds [b, a], b
                // gets 0 and a gets 1.
                var tagId = tagIds[i];
                var sortItem = config.Items.OfType<SelectableCellWithColorItem>()
                    .FirstOrDefault(x => x.SyncId == tagId);

                if (sortItem != null)
                {
                    sortItem.Tag = i;
                }
            }

            var selectedTagIds = new List<string>(tagIds);

            var result = await ShowPopupAsync(new Features.Popups.Common.MultiSelectionPopup(config));
            if (result.IsConfirmed)
            {
                // Confirming with nothing selected returns (true, empty list), which differs from
                // cancelling, which returns (false, empty array).
                selectedTagIds.Clear();
                var popupResult = result.Result.OfType<SelectableCellWithColorItem>().ToArray();
                if (popupResult.Any())
                {
                    // Sorting by Tag keeps the earlier selections in their original relative
                    // order. Where newly chosen tags land depends on the Tag value those items
                    // already carry.
                    var resultIds = popupResult
                        .OrderBy(x => (int) x.Tag)
                        .Select(x => x.SyncId);

                    selectedTagIds.AddRange(resultIds);
                }

                return (true, selectedTagIds);
            }

            return (false, Array.Empty<string>());
        }

        /// <summary>
        /// Lists every cached event category, preselects selectedId, and returns the confirmed
        /// item's SyncId, or (false, string.Empty) on cancel.
        /// </summary>
        public static async Task<(bool, string?)> ShowEventCategoryPopup(string? selectedId)
        {
            var config =
                new SingleSelectionPopupConfig(LocalizedResources.Event_Category)
                {
                    CellTemplate = new DataTemplate(typeof(SelectableCellWithColor))
                };

            foreach (var (key, dto) in EventCategoryRepository.Cache)
            {
                var selectable = new SelectableCellWithColorDto(dto);
                var popupItem = new SelectableCellWithColorItem(selectable)
                {
                    IsSelected = key == selectedId
                };

                config.Items.Add(popupItem);
            }

            var result = await ShowPopupAsync(new Features.Popups.Common.SingleSelectionPopup(config));
            if (result.IsConfirmed)
            {
                var selectedItem = (result.Result as SelectableCellWithColorItem)!;
                return (true, selectedItem.SyncId);
            }

            return (false, string.Empty);
        }

        /// <summary>
        /// When confirmed, returns the picked colour string; otherwise returns the colour passed
        /// in, so the second value is usable either way.
        /// </summary>
        public static async Task<(bool, string?)> ShowColorPickerAsync(string? colorHex, string text)
        {
            var result = await ShowPopupAsync(new ColorPickerPopup(colorHex!, text));
            if (result.IsConfirmed)
            {
                return (true, result.Result);
            }

            return (false, colorHex);
        }
    }
}
