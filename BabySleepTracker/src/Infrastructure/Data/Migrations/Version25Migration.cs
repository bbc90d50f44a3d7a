/*
 * Version 25 deletes every sleep list settings row whose Type is 18 or 21. A table query on the
 * migration's connection finds the rows, and each is removed by its Id; when none match, nothing
 * changes.
 */
using System;
using System.Linq;

using SQLite;

using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version25Migration : SqliteMigrationBase
    {
        public override int DbVersion => (int)DbVersions.Version25;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var removed = db.Table<SleepListSettingsDb>().Where(x => x.Type == 18 || x.Type == 21);
            foreach (var sleepSetting in removed)
            {
                db.Delete<SleepListSettingsDb>(sleepSetting.Id);
            }
        }
    }
}
