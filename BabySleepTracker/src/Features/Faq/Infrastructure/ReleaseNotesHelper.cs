/*
 * Supplies a fixed set of Russian-language FAQ link entries as release-note DTOs. Each entry
 * carries culture and store-platform filter strings that callers can match against. Nothing is
 * cached, so each call builds the list again.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Models.Db.ReleaseNotes;
using BabySleepTracker.Models.Dto.ReleaseNotes;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Features.Faq.Infrastructure;

public static class ReleaseNotesHelper
{
    /// <summary>
    /// Builds and returns a new list on every call, so a caller can change the result without
    /// affecting later calls.
    /// </summary>
    public static IEnumerable<ReleaseNoteDto> GetAllReleaseNotes()
    {
        return new List<ReleaseNoteDto>
        {
            new()
            {
                // Unlike the other two entries, this one has no UniqueId, names a culture to
                // exclude instead of one to allow, and sets no platform filter.
                ForbiddenCultures = "en",
                Title = "Как использовать синхронизацию?",
                Detail = "Для резервного копирования и совместного использования.",
                ContentType = ReleaseNoteContentTypeEnum.Link,
                Url = "https://wiki.example/Как-использовать-синхронизацию-данных%3F"
            },
            new()
            {
                UniqueId = ReleaseNoteIds.BillingHelpIos,
                AllowedCultures = "ru",
                AllowedPlatforms = StoreEnum.AppStore.ToString(),
                Title = "Как совершать покупки в AppStore в России?",
                Detail = "На данный момент единственный рабочий вариант.",
                ContentType = ReleaseNoteContentTypeEnum.Link,
                Url = Urls.BillingHelpAppStore,
            },
            new()
            {
                UniqueId = ReleaseNoteIds.BillingHelpDroid,
                AllowedCultures = "ru",
                AllowedPlatforms = StoreEnum.GooglePlay.ToString(),
                Title = "Инструкция по переходу в AppGallery.",
                Detail = "Позволит совершать покупки и смотреть рекламу.",
                ContentType = ReleaseNoteContentTypeEnum.Link,
                Url = Urls.BillingHelpGooglePlay,
            }
        };
    }
}
