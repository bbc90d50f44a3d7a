/*
 * Carries one logged event for a child: its start, an optional end, the offsets sent beside them
 * as strings, a comment, and a category given both as a number and as a string key. IsSimilar
 * decides whether two copies hold the same content, and PrintMembers supplies the text of
 * ToString.
 */
namespace BabySleepTracker.Models.Api.Event
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Text.Json.Serialization;
    using Infrastructure.Helpers;
    using Infrastructure.Rest.Infrastructure.JsonConverters;



    public sealed record EventApi : ApiModelWithChildId
    {
        [JsonPropertyName("start")]
        [JsonConverter(typeof(DateTimeToStringConverter))]
        public DateTime Start { get; set; }


        /// <summary>
        /// Offsets travel as separate strings and are never applied to Start or EndDate anywhere in
        /// this record.
        /// </summary>
        [JsonPropertyName("startOffset")]
        public string StartOffset { get; set; }


        /// <summary>
        /// A null EndDate goes through the nullable converter, and two null ends compare equal in
        /// IsSimilar.
        /// </summary>
        [JsonPropertyName("end")]
        [JsonConverter(typeof(DateTimeNullableToStringConverter))]
        public DateTime? EndDate { get; set; }


        [JsonPropertyName("endOffset")]
        public string EndOffset { get; set; }


        [JsonPropertyName("comment")]
        public string Comment { get; set; }


        [JsonPropertyName("categoryId")]
        public int CategoryId { get; set; }


        [JsonPropertyName("categoryIdForSync")]
        public string CategoryIdForSync { get; set; }


        /// <summary>
        /// Returns false for null. Dates are compared by ticks, and the strings by
        /// StringHelper.Equals with the current culture. CategoryId and inherited members are not
        /// compared, so copies whose CategoryIdForSync values match count as similar whatever their
        /// numeric CategoryId.
        /// </summary>
        public bool IsSimilar(EventApi other)
        {
            if (other == null)
                return false;

            var result =
                this.Start == other.Start &&
                StringHelper.Equals(this.StartOffset, other.StartOffset, StringComparison.CurrentCulture) &&
                this.EndDate == other.EndDate &&
                StringHelper.Equals(this.EndOffset, other.EndOffset, StringComparison.CurrentCulture) &&
                StringHelper.Equals(this.Comment, other.Comment, StringComparison.CurrentCulture) &&
                StringHelper.Equals(this.CategoryIdForSync, other.CategoryIdForSync, StringComparison.CurrentCulture);

            return result;
        }


        #region auto-generated code

        [SuppressMessage("ReSharper", "UnusedVariable")]
        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
                builder.Append(", ");
            builder.Append("Start = ");
            builder.Append(this.Start.ToString());
            builder.Append(", StartOffset = ");
            builder.Append(this.StartOffset);
            builder.Append(", EndDate = ");
            builder.Append(this.EndDate.ToString());
            builder.Append(", EndOffset = ");
            builder.Append(this.EndOffset);
            builder.Append(", Comment = ");
            builder.Append(this.Comment);
            builder.Append(", CategoryId = ");
            builder.Append(this.CategoryId.ToString());
            builder.Append(", CategoryIdForSync = ");
            builder.Append(this.CategoryIdForSync);
            return true;
        }
        #endregion
    }
}
