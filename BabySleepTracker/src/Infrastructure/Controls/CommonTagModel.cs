/*
 * Holds the id, text and light/dark colour pair shown for a sleep tag or a sleep place. It is
 * built either from one of the two DTOs, whose SyncId becomes Id, or from raw values, and its
 * properties are read-only after construction.
 */
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class CommonTagModel
    {
        public CommonTagModel(SleepTagDto dto)
        {
            Id = dto.SyncId;
            Text = dto.Text;
            ColorModel = dto.ColorModel;
        }

        public CommonTagModel(SleepPlaceDto dto)
        {
            Id = dto.SyncId;
            Text = dto.Text;
            ColorModel = dto.ColorModel;
        }

        public CommonTagModel(string id, string text, LightDarkModel colorModel)
        {
            Id = id;
            Text = text;
            ColorModel = colorModel;
        }

        public string Id { get; }

        public string Text { get; }

        public LightDarkModel ColorModel { get; }
    }
}
