/*
 * Gives the JSON shape of a backup, one property per top-level key. Most keys hold a single string
 * payload, while the sleep and event keys hold dictionaries of strings. JsonPropertyName fixes the
 * key names for System.Text.Json, so the C# names can differ, as Sleeps and Events do. Being a
 * record, two instances with equal values compare equal.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Features.Settings.SettingsBackup.Models
{
    public sealed record LocalBackupDto
    {
        /// <summary>
        /// Every property is nullable; a key missing from the JSON leaves its property null.
        /// </summary>
        [JsonPropertyName("children")]
        public string? Children {
            get;
            set;
        }

        /// <summary>
        /// Read from the "sleepsAll" key into a string-to-string map.
        /// </summary>
        [JsonPropertyName("sleepsAll")]
        public Dictionary<string, string>? Sleeps {
            get;
            set;
        }


        [JsonPropertyName("places")]
        public string? Places {
            get;
            set;
        }

        [JsonPropertyName("tags")]
        public string? Tags {
            get;
            set;
        }

        [JsonPropertyName("futureSleeps")]
        public string? FutureSleeps {
            get;
            set;
        }

        [JsonPropertyName("notes")]
        public string? Notes {
            get;
            set;
        }

        [JsonPropertyName("norms")]
        public string? Norms {
            get;
            set;
        }

        /// <summary>
        /// Read from the "eventsAll" key into a string-to-string map, in the same form as the sleep
        /// key.
        /// </summary>
        [JsonPropertyName("eventsAll")]
        public Dictionary<string, string>? Events {
            get;
            set;
        }

        [JsonPropertyName("eventCategories")]
        public string? EventCategories {
            get;
            set;
        }

        [JsonPropertyName("sleepStats")]
        public string? SleepStats {
            get;
            set;
        }

        [JsonPropertyName("eventStats")]
        public string? EventStats {
            get;
            set;
        }

        [JsonPropertyName("shortReviewStats")]
        public string? ShortReviewStats {
            get;
            set;
        }

        [JsonPropertyName("settings")]
        public string? Settings {
            get;
            set;
        }
    }
}
