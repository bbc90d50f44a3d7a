/*
 * Replaces all release notes with two Russian-only billing help notes, one limited to the App
 * Store build and one to the Google Play build. Every existing note is deleted first, so notes
 * from earlier versions disappear, and running the step again still leaves only these two.
 */
using SQLite;
using BabySleepTracker.Data.Models.Db.ReleaseNotes;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Migrations
{
    public sealed class Version53Migration : SqliteMigrationBase
    {
        public override int DbVersion => 53;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            db.DeleteAll<ReleaseNoteDb>();
            db.Insert(GetAppStoreBillingHelp());
            db.Insert(GetGooglePlayBillingHelp());
        }

        /// <summary>
        /// AllowedPlatforms holds the StoreEnum member name produced by ToString, for example
        /// AppStore, while ContentType holds ReleaseNoteContentType.Url cast to int.
        /// </summary>
        private static ReleaseNoteDb GetAppStoreBillingHelp()
        {
            return new ReleaseNoteDb
            {
                UniqueId = BabySleepTracker.Const.ReleaseNoteIds.BillingHelpIos,
                AllowedCultures = "ru",
                AllowedPlatforms = StoreEnum.AppStore.ToString(),
                Title = "Как совершать покупки в AppStore в России?",
                Detail = "На данный момент единственный рабочий вариант.",
                ContentType = (int)ReleaseNoteContentType.Url,
                Url = "https://github.com/ElroVia/Privacy/wiki/Как-оплатить-покупки-в-AppStore-для-пользователей-из-РФ"
            };
        }

        /// <summary>
        /// Has the same shape as the App Store note, with the Android billing-help id and the
        /// GooglePlay platform name.
        /// </summary>
        private static ReleaseNoteDb GetGooglePlayBillingHelp()
        {
            return new ReleaseNoteDb
            {
                UniqueId = BabySleepTracker.Const.ReleaseNoteIds.BillingHelpDroid,
                AllowedCultures = "ru",
                AllowedPlatforms = StoreEnum.GooglePlay.ToString(),
                Title = "Инструкция по переходу в AppGallery.",
                Detail = "Позволит совершать покупки и смотреть рекламу.",
                ContentType = (int)ReleaseNoteContentType.Url,
                Url = "https://github.com/ElroVia/Privacy/wiki/Инструкция-по-переходу-из-GooglePlay-в-AppGallery"
            };
        }
    }
}
