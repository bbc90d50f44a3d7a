/*
 * A mutable record that carries one editable item between the settings editor and the three stored
 * item kinds: sleep places, sleep tags and event categories. Each constructor copies the same six
 * values out of one source kind. Each To method builds a new object of that kind from them, so an
 * item can come in as one kind and go back out as the same kind. The record does not remember
 * which kind it came from, so the caller must choose the matching conversion.
 */
#nullable enable

using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Features.Settings.SettingsCommonEditor
{
    public sealed record CommonEditorDto
    {
        /// <summary>
        /// The editor carries DbId, SyncId and Order through a save unchanged; only Text and the
        /// two colours come from user input.
        /// </summary>
        public int DbId { get; set; }

        public string SyncId { get; set; }

        public string Text { get; set; }

        public int Order { get; set; }

        public string ColorLight { get; set; }

        public string ColorDark { get; set; }

        public SleepPlaceDto ToPlaceDto() => new()
        {
            DbId = this.DbId,
            SyncId = this.SyncId,
            Text = this.Text,
            Order = this.Order,
            ColorLight = this.ColorLight,
            ColorDark = this.ColorDark,
        };

        public SleepTagDto ToTagDto() => new()
        {
            DbId = this.DbId,
            SyncId = this.SyncId,
            Text = this.Text,
            Order = this.Order,
            ColorLight = this.ColorLight,
            ColorDark = this.ColorDark,
        };

        public EventCategoryDto ToCategoryDto() => new()
        {
            DbId = this.DbId,
            SyncId = this.SyncId,
            Text = this.Text,
            Order = this.Order,
            ColorLight = this.ColorLight,
            ColorDark = this.ColorDark,
        };

        /// <summary>
        /// Leaves every string null and the numbers at zero; the view model falls back to this when
        /// no item is passed in.
        /// </summary>
        public CommonEditorDto()
        {
        }

        public CommonEditorDto(SleepPlaceDto dto)
        {
            this.DbId = dto.DbId;
            this.SyncId = dto.SyncId;
            this.Text = dto.Text;
            this.Order = dto.Order;
            this.ColorLight = dto.ColorLight;
            this.ColorDark = dto.ColorDark;
        }

        public CommonEditorDto(SleepTagDto dto)
        {
            this.DbId = dto.DbId;
            this.SyncId = dto.SyncId;
            this.Text = dto.Text;
            this.Order = dto.Order;
            this.ColorLight = dto.ColorLight;
            this.ColorDark = dto.ColorDark;
        }

        public CommonEditorDto(EventCategoryDto dto)
        {
            this.DbId = dto.DbId;
            this.SyncId = dto.SyncId;
            this.Text = dto.Text;
            this.Order = dto.Order;
            this.ColorLight = dto.ColorLight;
            this.ColorDark = dto.ColorDark;
        }
    }
}
