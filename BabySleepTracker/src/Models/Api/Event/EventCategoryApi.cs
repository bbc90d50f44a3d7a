/*
 * Describes an event category as exchanged with the server in JSON: its text, sort order and
 * optional colors for the light and dark themes. It also compares two categories field by field to
 * tell whether they match.
 */
using System.Text.Json.Serialization;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Models.Api.Event;

#nullable enable
public sealed record EventCategoryApi : ApiModelBase
{
    /// <summary>
    /// Категория события
    /// </summary>
    [JsonPropertyName("text")]
    public string Text {get; set;} = null!;

    /// <summary>
    /// Порядок категории
    /// </summary>
    [JsonPropertyName("order")]
    public int Order {get; set;}

    /// <summary>
    /// Цвет категории для светлой темы
    /// </summary>
    [JsonPropertyName("colorLight")]
    public string? ColorLight { get; set; } = null!;

    /// <summary>
    /// Цвет категории для темной темы
    /// </summary>
    [JsonPropertyName("colorDark")]
    public string? ColorDark { get; set; } = null!;
    
    #region Public methods

    /// <summary>
    /// Compares only the four properties declared here. Text and both colors go through
    /// StringHelper with current-culture rules, and Order must be equal.
    /// </summary>
    public bool IsSimilar(EventCategoryApi other)
    {
        // A null argument never counts as similar.
        if (other == null)
            return false;

        return StringHelper.Equals(Text, other.Text, StringComparison.CurrentCulture) &&
               Order == other.Order &&
               StringHelper.Equals(ColorLight, other.ColorLight, StringComparison.CurrentCulture) &&
               StringHelper.Equals(ColorDark, other.ColorDark, StringComparison.CurrentCulture);
    }
    
    #endregion
}
