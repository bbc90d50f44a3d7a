/*
 * Holds one day's note as exchanged with the server: its date, text and a light and a dark colour
 * string, with JSON names fixed by attributes. IsSimilar compares the content field by field, and
 * PrintMembers supplies the field text for the record's ToString.
 */
namespace BabySleepTracker.Models.Api.Notes
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Text.Json.Serialization;
    using Infrastructure.Helpers;
    using Infrastructure.Rest.Infrastructure.JsonConverters;



    public sealed record DayNoteApi : ApiModelBase
    {
        /// <summary>
        /// Date is read and written through DateTimeToStringConverter instead of the serializer's
        /// default DateTime handling.
        /// </summary>
        [JsonPropertyName("date")]
        [JsonConverter(typeof(DateTimeToStringConverter))]
        public DateTime Date { get; set; }


        [JsonPropertyName("text")]
        public string Text { get; set; }


        [JsonPropertyName("colorLight")]
        public string ColorLight { get; set; }


        [JsonPropertyName("colorDark")]
        public string ColorDark { get; set; }


        /// <summary>
        /// Returns false for null. Otherwise all four fields must match: the strings are compared
        /// by StringHelper.Equals under the current culture, and Date by ticks, so its Kind is
        /// ignored. Inherited members take no part.
        /// </summary>
        public bool IsSimilar(DayNoteApi other)
        {
            if (other == null)
                return false;

            var result =
                this.Date == other.Date &&
                StringHelper.Equals(this.Text, other.Text, StringComparison.CurrentCulture) &&
                StringHelper.Equals(this.ColorLight, other.ColorLight, StringComparison.CurrentCulture) &&
                StringHelper.Equals(this.ColorDark, other.ColorDark, StringComparison.CurrentCulture);

            return result;
        }


        #region auto-generated code

        [SuppressMessage("ReSharper", "UnusedVariable")]
        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
                builder.Append(", ");
            builder.Append("Date = ");
            builder.Append(this.Date.ToString());
            builder.Append(", Text = ");
            builder.Append(this.Text);
            builder.Append(", ColorLight = ");
            builder.Append(this.ColorLight);
            builder.Append(", ColorDark = ");
            builder.Append(this.ColorDark);
            return true;
        }
        #endregion
    }
}
