/*
 * A workbook for the server to build: its file name and its worksheets, created on first access
 * by index.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Excel.Request
{
    public sealed class ExcelWorkbookRequest
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("worksheets")]
        public List<ExcelWorksheetRequest> Worksheets { get; set; } = new List<ExcelWorksheetRequest>();

        /// <summary>
        /// Returns the worksheet at the index, adding empty worksheets up to it when missing.
        /// </summary>
        public ExcelWorksheetRequest Worksheet(int index = 0)
        {
            while (Worksheets.Count <= index)
            {
                Worksheets.Add(new ExcelWorksheetRequest());
            }

            return Worksheets[index];
        }
    }
}
