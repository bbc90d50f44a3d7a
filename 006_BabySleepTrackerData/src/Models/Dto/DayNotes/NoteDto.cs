using System;
using System.Text;
using BabySleepTracker.Data.Infrastructure.Helpers;

namespace BabySleepTracker.Data.Models.Dto.DayNotes;

/// <summary>
///     Diary day note
/// </summary>
public sealed record NoteDto : DtoBase
{
    public NoteDto() {
        Date = NodaTimeHelper.Today;
        ColorLight = "#F5F5F5";
        ColorDark = "#46406B";
    }

    /// <summary>
    ///     The date this note is for
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    ///     Note text
    /// </summary>
    public string? Text { get; set; }
    
    /// <summary>
    /// Color in app light theme
    /// </summary>
    public string ColorLight { get; set; }

    /// <summary>
    /// Color in app dark theme
    /// </summary>
    public string ColorDark { get; set; }

    public override string ToString() {
        var builder = new StringBuilder();
        builder.Append("NoteDto");
        builder.Append(" { ");
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder) {
        if (base.PrintMembers(builder)) builder.Append(", ");
        builder.Append("Date = ");
        builder.Append(Date.ToString());
        builder.Append(", Text = ");
        builder.Append((object?)Text);
        builder.Append(", ColorLight = ");
        builder.Append((object?)ColorLight);
        builder.Append(", ColorDark = ");
        builder.Append((object?)ColorDark);
        return true;
    }
}
