/*
 * Version 21 seeds the default short review settings and the default sleep list settings. It
 * writes through repositories resolved from DependencyContainer.Current instead of the db
 * argument, so the rows go over those repositories' own connections and through their AddOrUpdate.
 * True is passed as the second argument each time.
 */
using SQLite;

using BabySleepTracker.Infrastructure.Data.Converters.Norms;
using BabySleepTracker.Infrastructure.Data.Converters.Sleep;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version21Migration : SqliteMigrationBase
    {
        public override int DbVersion => (int)DbVersions.Version21;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var resolve = DependencyContainer.Current.Resolve<IShortReviewStatsRepository>();

            var item = InitialDataHelper.CreateDefaultShortReviewSettings();
            resolve.AddOrUpdate(item, true);

            // stats: sleeps
            var resolveSleepStats = DependencyContainer.Current.Resolve<ISleepStatsRepository>();

            var sleepStats = InitialDataHelper.CreateDefaultSleepListSettings();
            resolveSleepStats.AddOrUpdate(sleepStats, true);
        }
    }
}
