/*
 * Describes a sleep tag ordered by Order. The constructor starts both colours at the tag defaults,
 * and each read of ColorModel builds a fresh LightDarkModel from the current pair.
 */
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls;

namespace BabySleepTracker.Models.Dto.Sleep;

public sealed record SleepTagDto : DtoBase
{
    public int Order { get; set; }
    public string Text { get; set; }
    public string ColorDark { get; set; }
    public string ColorLight { get; set; } 
    public LightDarkModel ColorModel => new(ColorLight, ColorDark);

    public SleepTagDto()
    {
        ColorLight = DefaultColors.TagLight;
        ColorDark = DefaultColors.TagDark;
    }
}
