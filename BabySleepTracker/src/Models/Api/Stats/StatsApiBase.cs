/*
 * Shared base for the statistics setting records: the view kind, its position, and the enabled and
 * favorites flags, each serialized under a fixed JSON name.
 */
using System;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Api.Stats
{
#pragma warning disable CA1052 // Класс следует пометить как Sealed
    public abstract record StatsApiBase : ApiModelBase
#pragma warning restore CA1052 // Класс следует пометить как Sealed
    {
#pragma warning disable CS0618 // Тип или член устарел
        /// <summary>
        /// Still serialized as "type", but no shown IsSimilar compares it; they all match on
        /// TypeNew instead.
        /// </summary>
        [Obsolete]
        [JsonPropertyName("type")]
        public int Type { get; set; }
#pragma warning restore CS0618 // Тип или член устарел

        [JsonPropertyName("typeNew")]
        public string? TypeNew { get; set; }

        [JsonPropertyName("order")]
        public int Order { get; set; }

        [JsonPropertyName("isEnabled")]
        public bool IsEnabled { get; set; }

        [JsonPropertyName("isInFavorites")]
        public bool IsInFavorites { get; set; }
    }
}
