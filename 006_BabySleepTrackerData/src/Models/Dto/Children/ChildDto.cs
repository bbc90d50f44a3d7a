/*
 * Holds one child's name, birthday, selection flag and light and dark theme colors as a record.
 * The constructor and field initializers give every new instance a birthday and both colors before
 * any setter runs. ToString and PrintMembers build text such as "ChildDto { <base members>, Name =
 * ..., ... }" by chaining to the base record's member printing.
 */
using System;
using System.Text;
using BabySleepTracker.Data.Infrastructure.Helpers;

namespace BabySleepTracker.Data.Models.Dto.Children;

/// <summary>
///     Child item
/// </summary>
public sealed record ChildDto : DtoBase
{
    public ChildDto() {
        // Birthday starts at the helper's current date, so a new child has a real date instead of
        // DateTime.MinValue.
        Birthday = NodaTimeHelper.Today;
    }

    /// <summary>
    ///     Child name
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    ///     Birthday
    /// </summary>
    public DateTime Birthday { get; set; }

    /// <summary>
    ///     Is currently selected in timeline
    /// </summary>
    public bool IsSelected { get; set; }

    /// <summary>
    ///     Child color
    /// </summary>
    private string? colorLight = DefaultColors.ChildLight;

    /// <summary>
    /// This passes straight through to its field; the field initializer supplies the default light
    /// color, and setting null replaces it.
    /// </summary>
    public string? ColorLight
    {
        get => colorLight;
        set => colorLight = value;
    }

    private string? colorDark = DefaultColors.ChildDark;

    public string? ColorDark
    {
        get => colorDark;
        set => colorDark = value;
    }

    public override string ToString() {
        var builder = new StringBuilder();
        builder.Append("ChildDto");
        builder.Append(" { ");
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder) {
        // Base members print first, followed by a comma only when the base reports that it wrote
        // something.
        if (base.PrintMembers(builder)) builder.Append(", ");
        builder.Append("Name = ");
        builder.Append((object?)Name);
        builder.Append(", Birthday = ");
        builder.Append(Birthday.ToString());
        builder.Append(", IsSelected = ");
        builder.Append(IsSelected.ToString());
        builder.Append(", ColorLight = ");
        // A null color prints as an empty value.
        builder.Append((object?)ColorLight);
        builder.Append(", ColorDark = ");
        builder.Append((object?)ColorDark);
        return true;
    }
}
