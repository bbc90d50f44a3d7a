using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.JsonConverters
{
    /// <summary>
    /// Converts a date that is always set, in the same text format as
    /// DateTimeNullableToStringConverter.
    /// </summary>
    public sealed class DateTimeToStringConverter : JsonConverter<DateTime>
    {
        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return DateTimeNullableToStringConverter.FromString(reader.GetString());
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(DateTimeNullableToStringConverter.FromDate(value));
        }
    }
}
