/*
 * Describes a sleep place kept in an ordered list. The constructor fills both colours from the
 * place defaults, and ColorModel pairs them into a new LightDarkModel on each read.
 */
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls;

namespace BabySleepTracker.Models.Dto.Sleep;

public sealed record SleepPlaceDto : DtoBase
{
    public int Order { get; set; }
    public string Text { get; set; }
    public string ColorDark { get; set; }
    public string ColorLight { get; set; } 
    public LightDarkModel ColorModel => new(ColorLight, ColorDark);

    public SleepPlaceDto()
    {
        ColorLight = DefaultColors.PlaceLight;
        ColorDark = DefaultColors.PlaceDark;
    }
}
