/*
 * Part of the sync facade that wipes local data and fills in missing stats type values.
 * ClearAllLocalData calls Delete(false) on thirteen repositories, starting with the sync-state
 * repository and then the sleep, event, planning, children, category, stats, place, tag, note and
 * norm stores. StatsConversion changes the given stats objects in place and returns nothing, so
 * callers read the results from the same objects.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Net.Http;
using System.Net.Http.Headers;
using BabySleepTracker.Models.Api.Children;
using BabySleepTracker.Models.Api.Event;
using BabySleepTracker.Models.Api.Notes;
using BabySleepTracker.Models.Api.Norms;
using BabySleepTracker.Models.Api.Sleep;
using BabySleepTracker.Models.Api.Stats;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.DataSync;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Rest.Infrastructure;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Dto.DataSync;
using BabySleepTracker.Models.Dto.DayNotes;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Models.Dto.Planning;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Models.Rest.Sync.Request;

namespace BabySleepTracker.Infrastructure.Services {
    public sealed partial class DataSyncFacade : IDataSyncFacade {
        private void ClearAllLocalData() {
            // The sync-state repository is cleared first, before any of the content repositories
            // that follow.
            _dataSyncRepository.Delete(false);

            _sleepRepository      .Delete(false);
            _eventRepository      .Delete(false);
            _planningSleepRepository.Delete(false);
            _childrenRepository   .Delete(false);

            _eventCategoryRepository.Delete(false);
            _sleepStatsRepository   .Delete(false);
            _eventStatsRepository   .Delete(false);
            _shortReviewStatsRepository.Delete(false);
            _placeRepository .Delete(false);
            _tagRepository   .Delete(false);
            _dayNoteRepository.Delete(false);
            _sleepNormRepository.Delete(false);
        }
        /// <summary>
        /// The converter maps the integer Type to its string form, and it is called only for items
        /// that still need a value.
        /// </summary>
        private static void StatsConversion(IEnumerable<StatsApiBase> stats, Func<int, string> converter) {
            // Items whose TypeNew is null, empty or whitespace are converted, such as "" or "  ".
            // Items that already have a value, such as "Sleep", are skipped, so running this twice
            // changes nothing more.
            foreach (var statsApi in stats.Where(statsApi => string.IsNullOrWhiteSpace(statsApi.TypeNew)))
            {
                // The object is changed in place. Writing TypeNew does not disturb the Where
                // filter, because each item is tested before it is yielded.
                statsApi.TypeNew = converter(statsApi.Type);
            }
        }
    }
}
