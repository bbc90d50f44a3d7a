/*
 * Shares a file through the system share sheet. On Android a context menu first offers to save the
 * file to downloads instead.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class ShareHelper
    {
        public static async Task ShareFileAsync(string filePath)
        {
            var needCommonShareDialog = true;
            if (DeviceHelper.IsAndroid)
            {
                var result = await PopupManager.ShowContextMenu(new ContextMenuPopupConfig(LocalizedResources.SaveFile)
                {
                    Items =
                    {
                        new ContextMenuSelectableItem(LocalizedResources.SaveFile_InDownloads, false),
                        new ContextMenuSelectableItem(LocalizedResources.AnotherOption, false)
                    }
                });

                // Only the downloads choice skips the share sheet. Picking the other option, or
                // dismissing the menu (which returns an empty string), still falls through to it.
                // The choice is matched by its localized label text.
                if (result == LocalizedResources.SaveFile_InDownloads)
                {
                    needCommonShareDialog = false;

                    var fileBytes = await File.ReadAllBytesAsync(filePath);
                    await FileHelper.SaveFileInDroidAsync(fileBytes, Path.GetFileName(filePath));
                }
            }

            if (needCommonShareDialog)
            {
                await Share.RequestAsync(new ShareFileRequest(new ShareFile(filePath)));
            }
        }
    }
}
