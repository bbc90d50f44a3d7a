using System.Text;

namespace BabySleepTracker.Data.Models.Dto.Events;

/// <summary>
///     Event category item
/// </summary>
public sealed record EventCategoryDto : DtoBase
{
    public EventCategoryDto() {
        ColorLight = "#ab7cf7";
        ColorDark = "#a376e9";
    }

    /// <summary>
    ///     Category name
    /// </summary>
    public string? Text { get; set; }

    /// <summary>
    ///     Color in app light theme
    /// </summary>
    public string? ColorLight { get; set; }

    /// <summary>
    ///     Color in app dark theme
    /// </summary>
    public string? ColorDark { get; set; }

    /// <summary>
    ///     Sorting order
    /// </summary>
    public int Order { get; set; }

    public override string ToString() {
        var builder = new StringBuilder();
        builder.Append("EventCategoryDto");
        builder.Append(" { ");
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder) {
        if (base.PrintMembers(builder)) builder.Append(", ");
        builder.Append("Text = ");
        builder.Append((object?)Text);
        builder.Append(", ColorLight = ");
        builder.Append((object?)ColorLight);
        builder.Append(", ColorDark = ");
        builder.Append((object?)ColorDark);
        builder.Append(", Order = ");
        builder.Append(Order.ToString());
        return true;
    }
}
