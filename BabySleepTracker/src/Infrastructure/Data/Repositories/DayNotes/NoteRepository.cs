/*
 * Stores day notes in SQLite and keeps a static lookup from calendar day to the note's color
 * model. Every add, update or delete records the "day_notes" key with the sync and migration key
 * helpers and sets the lookup to null. The next read of DayStatusesCache then rebuilds it from all
 * stored notes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Data.Converters.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.DayNotes;
using BabySleepTracker.Models.Dto.DayNotes;

namespace BabySleepTracker.Infrastructure.Data.Repositories.DayNotes
{
    public sealed class NoteRepository : SqliteRepositoryBase<DayNoteDb, NoteDto>, INoteRepository
    {
        #region Constructor

        public NoteRepository(DbContextBase dbContext) : base(dbContext) { }

        #endregion

        #region Abstract

        public override NoteDto ToDto(DayNoteDb db) => DayNoteConverter.ToDto(db);

        public override DayNoteDb ToDb(NoteDto dto) => DayNoteConverter.ToDb(dto);

        #endregion

        #region Overrides

        protected override void OnAdd(DayNoteDb dbItem)
        {
            SyncKeysHelper.AddKey("day_notes");
            MigrationDataKeysHelper.AddKey("day_notes");

            DayStatusesCache = null;

            base.OnAdd(dbItem);
        }

        protected override void OnUpdate(DayNoteDb dbItem)
        {
            SyncKeysHelper.AddKey("day_notes");
            MigrationDataKeysHelper.AddKey("day_notes");

            DayStatusesCache = null;

            base.OnUpdate(dbItem);
        }

        protected override void OnDelete()
        {
            SyncKeysHelper.AddKey("day_notes");
            MigrationDataKeysHelper.AddKey("day_notes");

            DayStatusesCache = null;

            base.OnDelete();
        }

        #endregion

        #region Cache

        /// <summary>
        /// Static and shared by all instances; built lazily on the first read after it has been
        /// cleared.
        /// </summary>
        private static IDictionary<DateTime, LightDarkModel> _dayStatuses;
        public static IDictionary<DateTime, LightDarkModel> DayStatusesCache
        {
            get => _dayStatuses ?? (_dayStatuses = InitStatuses());
            set => _dayStatuses = value;
        }

        static IDictionary<DateTime, LightDarkModel> InitStatuses()
        {
            // Keys drop the time of day through Date.Date, so notes at 09:00 and at 21:00 on the
            // same day produce the same key. Each value is the note's ColorModel.
            return DependencyContainer.Current.Resolve<INoteRepository>().All()
                                      .ToSafeDictionary(x => x.Date.Date,
                                                        y => y.ColorModel);
        }

        #endregion
    }
}
