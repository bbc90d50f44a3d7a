/*
 * Holds one day's note: a date that defaults to today, optional text, and a pair of light and dark
 * colour strings with fixed hex defaults.
 */
using System;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using NodaTime;

namespace BabySleepTracker.Models.Dto.DayNotes;

public sealed record NoteDto : DtoBase
{
    public NoteDto()
    {
        Date = NodaTimeHelper.Today;
        ColorLight = "#F5F5F5";
        ColorDark = "#46406B";
    }

    public new DateTime Date { get; set; }
    public string? Text { get; set; }
    public string? ColorLight { get; set; }
    public string? ColorDark { get; set; }

    /// <summary>
    /// Builds a new LightDarkModel from the current colour strings on every read, so it is never
    /// null and always reflects later edits to either colour.
    /// </summary>
    public LightDarkModel? ColorModel => new LightDarkModel(ColorLight, ColorDark);
}
