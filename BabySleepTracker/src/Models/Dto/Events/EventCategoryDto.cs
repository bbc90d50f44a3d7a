/*
 * Describes an event category with display text, sort order and light and dark colour strings; new
 * instances start with the Event_Another text and the default colours.
 */
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Models.Dto.Events;

public sealed record EventCategoryDto : DtoBase
{
    public EventCategoryDto()
    {
        Text = LocalizedResources.Event_Another;
    }

    public string Text { get; set; }

    public int Order { get; set; }

    public string ColorLight { get; set; } = DefaultColors.CategoryLight;

    public string ColorDark { get; set; } = DefaultColors.CategoryDark;

    /// <summary>
    /// Builds a new LightDarkModel on each read, so colour changes show up.
    /// </summary>
    public LightDarkModel ColorModel => new LightDarkModel(ColorLight, ColorDark);
}
