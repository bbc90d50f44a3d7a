/*
 * Describes one sleep norm for the child age span from MonthMin to MonthMax, as exchanged with the
 * server. Each measure has an optional minimum and maximum, so a missing bound stays null rather
 * than becoming zero. IsSimilar tells whether two norms carry the same age span and bounds, and
 * PrintMembers lists every value, IsEnabled included, for the record's ToString.
 */
namespace BabySleepTracker.Models.Api.Norms
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Text.Json.Serialization;


    public sealed record NormApi : ApiModelBase
    {
        /// <summary>
        /// The age span bounds are plain ints, so a property absent from the JSON reads as 0,
        /// unlike the nullable bounds below.
        /// </summary>
        [JsonPropertyName("monthMin")]
        public int MonthMin { get; set; }


        [JsonPropertyName("monthMax")]
        public int MonthMax { get; set; }


        /// <summary>
        /// The nullable bounds keep an absent or JSON null value distinct from zero. IsSimilar
        /// treats two nulls as equal and a null against any number as different.
        /// </summary>
        [JsonPropertyName("nightSleepDurationMin")]
        public int? NightSleepDurationMin { get; set; }


        [JsonPropertyName("nightSleepDurationMax")]
        public int? NightSleepDurationMax { get; set; }


        [JsonPropertyName("nightSleepCountMin")]
        public int? NightSleepCountMin { get; set; }


        [JsonPropertyName("nightSleepCountMax")]
        public int? NightSleepCountMax { get; set; }


        [JsonPropertyName("daySleepDurationMin")]
        public int? DaySleepDurationMin { get; set; }


        [JsonPropertyName("daySleepDurationMax")]
        public int? DaySleepDurationMax { get; set; }


        [JsonPropertyName("daySleepCountMin")]
        public int? DaySleepCountMin { get; set; }


        [JsonPropertyName("daySleepCountMax")]
        public int? DaySleepCountMax { get; set; }


        [JsonPropertyName("wakeDurationMin")]
        public int? WakeDurationMin { get; set; }


        [JsonPropertyName("wakeDurationMax")]
        public int? WakeDurationMax { get; set; }


        [JsonPropertyName("dayWakeDurationMin")]
        public int? DayWakeDurationMin { get; set; }


        [JsonPropertyName("dayWakeDurationMax")]
        public int? DayWakeDurationMax { get; set; }


        [JsonPropertyName("nightWakeDurationMin")]
        public int? NightWakeDurationMin { get; set; }


        [JsonPropertyName("nightWakeDurationMax")]
        public int? NightWakeDurationMax { get; set; }


        /// <summary>
        /// IsEnabled has no JsonPropertyName, so its JSON name follows whatever serializer options
        /// are in use rather than a fixed key.
        /// </summary>
        public bool IsEnabled { get; set; }


        /// <summary>
        /// Returns false for null. Otherwise every age and bound field must be equal. IsEnabled and
        /// inherited members are left out, so two norms that differ only in IsEnabled count as
        /// similar. Example: two norms both with MonthMin 3, MonthMax 6 and NightSleepCountMax null
        /// are similar even if one is enabled and the other is not.
        /// </summary>
        public bool IsSimilar(NormApi other)
        {
            if (other == null)
                return false;
            
            return
                MonthMin == other.MonthMin &&
                MonthMax == other.MonthMax &&
                NightSleepDurationMin == other.NightSleepDurationMin &&
                NightSleepDurationMax == other.NightSleepDurationMax &&
                NightSleepCountMin == other.NightSleepCountMin &&
                NightSleepCountMax == other.NightSleepCountMax &&
                DaySleepDurationMin == other.DaySleepDurationMin &&
                DaySleepDurationMax == other.DaySleepDurationMax &&
                DaySleepCountMin == other.DaySleepCountMin &&
                DaySleepCountMax == other.DaySleepCountMax &&
                WakeDurationMin == other.WakeDurationMin &&
                WakeDurationMax == other.WakeDurationMax &&
                DayWakeDurationMin == other.DayWakeDurationMin &&
                DayWakeDurationMax == other.DayWakeDurationMax &&
                NightWakeDurationMin == other.NightWakeDurationMin &&
                NightWakeDurationMax == other.NightWakeDurationMax;
        }


        #region auto-generated code

        [SuppressMessage("ReSharper", "UnusedVariable")]
        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
                builder.Append(", ");
            builder.Append("MonthMin = ");
            builder.Append(this.MonthMin.ToString());
            builder.Append(", MonthMax = ");
            builder.Append(this.MonthMax.ToString());
            builder.Append(", NightSleepDurationMin = ");
            // Nullable ToString yields an empty string for a missing bound, so a null bound shows
            // as nothing after the equals sign, as in "NightSleepDurationMin = ,
            // NightSleepDurationMax = 600".
            builder.Append(this.NightSleepDurationMin.ToString());
            builder.Append(", NightSleepDurationMax = ");
            builder.Append(this.NightSleepDurationMax.ToString());
            builder.Append(", NightSleepCountMin = ");
            builder.Append(this.NightSleepCountMin.ToString());
            builder.Append(", NightSleepCountMax = ");
            builder.Append(this.NightSleepCountMax.ToString());
            builder.Append(", DaySleepDurationMin = ");
            builder.Append(this.DaySleepDurationMin.ToString());
            builder.Append(", DaySleepDurationMax = ");
            builder.Append(this.DaySleepDurationMax.ToString());
            builder.Append(", DaySleepCountMin = ");
            builder.Append(this.DaySleepCountMin.ToString());
            builder.Append(", DaySleepCountMax = ");
            builder.Append(this.DaySleepCountMax.ToString());
            builder.Append(", WakeDurationMin = ");
            builder.Append(this.WakeDurationMin.ToString());
            builder.Append(", WakeDurationMax = ");
            builder.Append(this.WakeDurationMax.ToString());
            builder.Append(", DayWakeDurationMin = ");
            builder.Append(this.DayWakeDurationMin.ToString());
            builder.Append(", DayWakeDurationMax = ");
            builder.Append(this.DayWakeDurationMax.ToString());
            builder.Append(", NightWakeDurationMin = ");
            builder.Append(this.NightWakeDurationMin.ToString());
            builder.Append(", NightWakeDurationMax = ");
            builder.Append(this.NightWakeDurationMax.ToString());
            builder.Append(", IsEnabled = ");
            builder.Append(this.IsEnabled.ToString());
            return true;
        }
        #endregion
    }
}
