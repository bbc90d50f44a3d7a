/*
 * Describes a child as exchanged with the server in JSON: name, a birthday written through a
 * custom string converter, a selection flag, and optional light and dark theme colors. It also
 * offers a field-by-field match check.
 */
using System.Text.Json.Serialization;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.JsonConverters;

namespace BabySleepTracker.Models.Api.Children;

#nullable enable
public sealed record ChildApi : ApiModelBase
{
    /// <summary>
    /// Имя
    /// </summary>
    [JsonPropertyName("text")]
    public string Text { get; set; } = null!;

    /// <summary>
    /// Дата рождения
    /// </summary>
    [JsonPropertyName("birthday")]
    [JsonConverter(typeof(DateTimeToStringConverter))]
    public DateTime Birthday { get; set; }

    [JsonPropertyName("isSelected")]
    public bool IsSelected { get; set; }

    [JsonPropertyName("colorLight")]
    public string? ColorLight { get; set; } = null!;

    [JsonPropertyName("colorDark")]
    public string? ColorDark { get; set; } = null!;
    
    #region Public methods

    /// <summary>
    /// Checks name, birthday and both colors, but not IsSelected, so two records that differ only
    /// in the selection flag still count as similar. A null argument never matches.
    /// </summary>
    public bool IsSimilar(ChildApi other)
    {
        if (other == null)
            return false;

        return StringHelper.Equals(Text, other.Text, StringComparison.CurrentCulture) &&
               Birthday == other.Birthday &&
               StringHelper.Equals(ColorLight, other.ColorLight, StringComparison.CurrentCulture) &&
               StringHelper.Equals(ColorDark, other.ColorDark, StringComparison.CurrentCulture);
    }

    #endregion
}
