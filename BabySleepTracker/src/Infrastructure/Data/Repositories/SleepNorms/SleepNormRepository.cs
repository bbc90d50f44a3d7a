/*
 * Stores sleep norms that cover month ranges of age, and finds the norm for a given age. Every
 * add, update or delete records the "norms" key with the sync and migration key helpers. This
 * repository keeps no cache.
 */
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Converters.Norms;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.Norms;
using BabySleepTracker.Models.Dto.Norms;

namespace BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms
{
    public class SleepNormRepository : SqliteRepositoryBaseOld<SleepNormDb, SleepNormDto>, ISleepNormRepository
    {
        /// <summary>
        /// Returns null for negative ages or when no range matches. Ranges are inclusive at both
        /// ends. When ranges overlap, the one with the highest MonthMin wins: with 0–12 and 6–12,
        /// age 8 gets 6–12. The chosen DTO's CurrentAge is set to the requested age.
        /// </summary>
        public SleepNormDto? GetNorm(int ageInMonth)
        {
            SleepNormDto? dto = null;

            if (ageInMonth >= 0)
            {
                dto = All(x => x.MonthMin <= ageInMonth && ageInMonth <= x.MonthMax)
                      .OrderByDescending(x => x.MonthMin)
                      .FirstOrDefault();
            }

            if (dto != null)
            {
                dto.CurrentAge = ageInMonth;
            }

            return dto;
        }

        public SleepNormRepository(DbContextBase dbContext) : base(dbContext) { }

        public override SleepNormDto ToDto(SleepNormDb db) => SleepNormConverter.ToDto(db);

        public override SleepNormDb ToDb(SleepNormDto dto) => SleepNormConverter.ToDb(dto);

        protected override void OnAdd(SleepNormDb dbItem)
        {
            SyncKeysHelper.AddKey("norms");
            MigrationDataKeysHelper.AddKey("norms");

            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(SleepNormDb dbItem)
        {
            SyncKeysHelper.AddKey("norms");
            MigrationDataKeysHelper.AddKey("norms");

            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("norms");
            MigrationDataKeysHelper.AddKey("norms");

            base.OnDelete();
        }
    }
}
