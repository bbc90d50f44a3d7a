/*
 * Immutable display model that lets sleep tags and sleep places be shown alike. Each constructor
 * copies the sync id, text and colour from its DTO.
 */
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Widgets
{
    public sealed class CommonTagModel
    {
        public CommonTagModel(SleepTagDto dto)
        {
            this.Id = dto.SyncId;
            this.Text = dto.Text;
            this.ColorHex = dto.ColorHex;
        }

        public CommonTagModel(SleepPlaceDto dto)
        {
            this.Id = dto.SyncId;
            this.Text = dto.Text;
            this.ColorHex = dto.ColorHex;
        }

        public string Id { get; }

        public string Text { get; }

        public string ColorHex { get; }
    }
}
