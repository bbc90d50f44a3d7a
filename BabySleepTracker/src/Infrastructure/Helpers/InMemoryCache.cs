/*
 * Loads the selected child profile, sleep places, sleep tags and per-date color marks from
 * repositories resolved through DependencyContainer on first read, then keeps them in static
 * fields shared by the whole app. Each getter runs its loader only while the backing field is
 * null, so the first read queries the repository and later reads return the same object. Assigning
 * through a setter replaces the cached value, and assigning null makes the next read load it again
 * from the repository.
 */
namespace BabySleepTracker.Infrastructure.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BabySleepTracker.Data.Models.Db.Children;
    using BabySleepTracker.Data.Models.Db.DayNotes;
    using BabySleepTracker.Data.Models.Db.Sleeps;
    using BabySleepTracker.Data.Models.Dto.Children;
    using BabySleepTracker.Data.Models.Dto.Sleep;
    using BabySleepTracker.Data.Repositories.Children;
    using BabySleepTracker.Data.Repositories.DayNotes;
    using BabySleepTracker.Data.Repositories.Sleeps;
    using BabySleepTracker.Infrastructure.Controls;

    /// <summary>
    /// Временное хранилище данных в памяти приложения.
    /// </summary>
    public static class InMemoryCache
    {
        /// <summary>
        /// Хранилище выбранного профиля.
        /// </summary>
        private static ChildDto _child;

        /// <summary>
        /// Хранилище мест сна.
        /// </summary>
        private static IDictionary<int, SleepPlaceDto> _places;

        /// <summary>
        /// Хранилище тегов.
        /// </summary>
        private static IDictionary<int, SleepTagDto> _tags;

        /// <summary>
        /// Хранилище пометок в календаре.
        /// </summary>
        private static IDictionary<DateTime, LightDarkModel> _dayStatuses;

        /// <summary>
        /// Получить профиль.
        /// </summary>
        public static ChildDto Child
        {
            // InitChild returns null when no child is stored; _child then stays null, so every
            // read of Child queries the repository again until a profile exists.
            get => _child ?? (_child = InitChild());
            set => _child = value;
        }

        /// <summary>
        /// Получить места сна.
        /// </summary>
        public static IDictionary<int, SleepPlaceDto> Places
        {
            get => _places ?? (_places = InitPlaces());
            set => _places = value;
        }

        /// <summary>
        /// Получить теги сна.
        /// </summary>
        public static IDictionary<int, SleepTagDto> Tags
        {
            get => _tags ?? (_tags = InitTags());
            set => _tags = value;
        }

        /// <summary>
        /// Получить хранилище цветов дат.
        /// </summary>
        public static IDictionary<DateTime, LightDarkModel> DayStatuses
        {
            get => _dayStatuses ?? (_dayStatuses = InitStatuses());
            set => _dayStatuses = value;
        }

        /// <summary>
        /// Инициализировать профиль.
        /// </summary>
        /// <returns>Объект.</returns>
        private static ChildDto InitChild()
        {
            IChildrenRepository repository =
                DependencyContainer.Current.Resolve<IChildrenRepository>();

            // A child already flagged IsSelected takes priority over list order.
            var child = repository.Find(x => x.IsSelected);

            if (child == null)
            {
                var childs = repository.All();
                // Falls back to the first stored child and marks it selected in the repository, so
                // later loads find it through IsSelected and do not depend on list order again.
                if (childs.Any())
                {
                    child = childs[0];
                    repository.SetSelected(child.DbId);
                }
            }

            return child;
        }

        /// <summary>
        /// Получить места сна.
        /// </summary>
        /// <returns>Список мест сна.</returns>
        private static IDictionary<int, SleepPlaceDto> InitPlaces()
        {
            ISleepPlaceRepository repository =
                DependencyContainer.Current.Resolve<ISleepPlaceRepository>();

            var places = repository.All();

            // Keyed by DbId, so a duplicate DbId makes ToDictionary throw ArgumentException. An
            // empty repository gives an empty dictionary, which is not null and so is cached and
            // not reloaded.
            return places.ToDictionary(x => x.DbId, y => y);
        }

        /// <summary>
        /// Получить теги сна.
        /// </summary>
        /// <returns>Список тегов сна.</returns>
        private static IDictionary<int, SleepTagDto> InitTags()
        {
            ISleepTagRepository repository =
                DependencyContainer.Current.Resolve<ISleepTagRepository>();

            var tags = repository.All();

            return tags.ToDictionary(x => x.DbId, y => y);
        }

        /// <summary>
        /// Инициализировать хранилище цветов дат.
        /// </summary>
        /// <returns>Список записей.</returns>
        private static IDictionary<DateTime, LightDarkModel> InitStatuses()
        {
            var rep =
                DependencyContainer.Current.Resolve<INoteRepository>();

            var items = rep.All();

            // Each note becomes a LightDarkModel holding its light and dark colors, keyed by Date.
            // Keys compare the full DateTime, so a lookup for the same day with a different time
            // of day misses, and two notes with an equal Date make ToDictionary throw.
            return items
                .ToDictionary(x => x.Date, y => new LightDarkModel(y.ColorLight, y.ColorDark));
        }
    }
}
