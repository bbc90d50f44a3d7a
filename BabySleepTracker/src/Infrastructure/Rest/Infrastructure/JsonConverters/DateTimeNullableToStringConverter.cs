/*
 * A System.Text.Json converter that writes nullable dates as invariant-culture strings in a fixed,
 * second-precision format with no zone or offset, and reads them back with the same exact format.
 */
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Infrastructure.Rest.Infrastructure.JsonConverters
{
    /// <summary>
    /// Конвертация значения для даты
    /// </summary>
    public sealed class DateTimeNullableToStringConverter : JsonConverter<DateTime?>
    {
        public static readonly string Format = "yyyy-MM-ddTHH:mm:ss";

        public override DateTime? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var jsonData = reader.GetString();
            // An empty or whitespace string reads as null, mirroring Write, which emits an empty
            // string for null. Any other value must match Format exactly, or ParseExact throws.
            return string.IsNullOrWhiteSpace(jsonData)
                ? null
                : (DateTime?) FromString(jsonData);
        }

        public override void Write(Utf8JsonWriter writer, DateTime? value, JsonSerializerOptions options)
        {
            if (value != null)
            {
                writer.WriteStringValue(FromDate(value.Value));
            }
            else
            {
                writer.WriteStringValue(string.Empty);
            }
        }

        public static string FromDate(DateTime date)
        {
            return date.ToString(Format, CultureInfo.InvariantCulture);
        }

        public static DateTime FromString(string json)
        {
            return DateTime.ParseExact(json, Format, CultureInfo.InvariantCulture);
        }
    }
}
