/*
 * Holds an adviser profile: name, description and image, contact strings for a site and several
 * social networks, a languages string and an optional start and end time. It has no Table
 * attribute, so SQLite-net uses the class name for its table, and it derives from DbEntity rather
 * than DbEntity_Old as most records here do.
 */
using BabySleepTracker.Data.Models.Db.Base;
using System;

namespace BabySleepTracker.Data.Models.Db.Adviser
{
    public sealed class AdviserDb : DbEntity
    {
        #region parent

        /// <summary>
        /// No constructor sets defaults, so every field of a new profile is null until assigned.
        /// </summary>
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Description { get; set; }

        public string Image { get; set; }

        #endregion parent

        #region social

        /// <summary>
        /// Сайт
        /// </summary>
        public string Site { get; set; }

        /// <summary>
        /// Instagram
        /// </summary>
        public string Instagram { get; set; }

        /// <summary>
        /// Facebook
        /// </summary>
        public string Facebook { get; set; }

        /// <summary>
        /// Telegram
        /// </summary>
        public string Telegram { get; set; }

        /// <summary>
        /// Vkontakte
        /// </summary>
        public string Vkontakte { get; set; }

        /// <summary>
        /// Viber
        /// </summary>
        public string Viber { get; set; }

        /// <summary>
        /// Whatsapp
        /// </summary>
        public string Whatsapp { get; set; }

        #endregion social

        #region advice

        /// <summary>
        /// Языки
        /// </summary>
        public string Languages { get; set; }

        /// <summary>
        /// Время начала
        /// </summary>
        public DateTime? Start { get; set; }

        /// <summary>
        /// Время финиша
        /// </summary>
        public DateTime? End { get; set; }

        #endregion advice
    }
}
