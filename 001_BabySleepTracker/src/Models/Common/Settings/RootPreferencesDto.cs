/*
 * The "settings" sync entry: the JSON of each preferences group under its own key.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Common.Settings
{
    public sealed record RootPreferencesDto
    {
        [JsonPropertyName("application")]
        public string Application { get; set; }
        [JsonPropertyName("sleeps")]
        public string Sleeps { get; set; }
        [JsonPropertyName("events")]
        public string Events { get; set; }
        [JsonPropertyName("shortReview")]
        public string ShortReview { get; set; }
        [JsonPropertyName("sleepPlace")]
        public string SleepPlace { get; set; }
        [JsonPropertyName("timeZone")]
        public string TimeZone { get; set; }
        [JsonPropertyName("timeCalc")]
        public string TimeCalc { get; set; }
        [JsonPropertyName("chart")]
        public string Chart { get; set; }
        [JsonPropertyName("sleepExcelReport")]
        public string SleepExcelReport { get; set; }
        [JsonPropertyName("eventExcelReport")]
        public string EventExcelReport { get; set; }
        [JsonPropertyName("norms")]
        public string Norms { get; set; }
        [JsonPropertyName("ratioDiagram")]
        public string RatioDiagram { get; set; }
        [JsonPropertyName("reportsAndDiagrams")]
        public string ReportsAndDiagrams { get; set; }
        [JsonPropertyName("widget")]
        public string Widget { get; set; }
    }
}
