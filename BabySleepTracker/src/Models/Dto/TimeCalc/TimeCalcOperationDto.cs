/*
 * Carries one boolean flag, serialized under the JSON key isAddition.
 */
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Dto.TimeCalc
{
    public sealed record TimeCalcOperationDto
    {
        [JsonPropertyName("isAddition")]
        public bool IsAddition { get; set; }
    }
}
