/*
 * A worksheet for the server to build: its name, the rows of written cells and the column
 * settings. Rows, cells and columns are numbered from 1 and created on first access.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace BabySleepTracker.Models.Rest.Excel.Request
{
    /// <summary>
    /// The lists keep the order of first access, not number order: Cell(3, 2) followed by Cell(1,
    /// 1) serializes rows as [3, 1].
    /// </summary>
    public sealed class ExcelWorksheetRequest
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("rows")]
        public List<ExcelRowRequest> Rows { get; set; } = new List<ExcelRowRequest>();
        [JsonPropertyName("columns")]
        public List<ExcelColumnRequest> Columns { get; set; } = new List<ExcelColumnRequest>();

        /// <summary>
        /// Finds or creates the row, then finds or creates the cell inside it. Repeated calls with
        /// the same numbers return the same object, so value, background and formats can be set in
        /// separate passes. Both lookups scan their lists linearly.
        /// </summary>
        public ExcelCellRequest Cell(int rowNumber, int columnNumber)
        {
            var row = Rows.FirstOrDefault(x => x.RowNumber == rowNumber);
            if (row == null)
            {
                row = new ExcelRowRequest { RowNumber = rowNumber };
                Rows.Add(row);
            }

            var cell = row.Cells.FirstOrDefault(x => x.ColumnNumber == columnNumber);
            if (cell == null)
            {
                cell = new ExcelCellRequest { ColumnNumber = columnNumber };
                row.Cells.Add(cell);
            }

            return cell;
        }

        /// <summary>
        /// Uses the same find-or-create step over Columns. Width and alignments are set on the
        /// returned object, and any column never asked for is left out of the request.
        /// </summary>
        public ExcelColumnRequest Column(int columnNumber)
        {
            var column = Columns.FirstOrDefault(x => x.ColumnNumber == columnNumber);
            if (column == null)
            {
                column = new ExcelColumnRequest { ColumnNumber = columnNumber };
                Columns.Add(column);
            }

            return column;
        }
    }

    /// <summary>
    /// Holds only the cells that were asked for: writing columns 1 and 4 gives two cells, with
    /// nothing sent for columns 2 and 3.
    /// </summary>
    public sealed class ExcelRowRequest
    {
        [JsonPropertyName("rowNumber")]
        public int RowNumber { get; set; }
        [JsonPropertyName("cells")]
        public List<ExcelCellRequest> Cells { get; set; } = new List<ExcelCellRequest>();
    }

    public sealed class ExcelCellRequest
    {
        [JsonPropertyName("columnNumber")]
        public int ColumnNumber { get; set; }
        [JsonPropertyName("value")]
        public string Value { get; set; }
        [JsonPropertyName("background")]
        public string Background { get; set; }
        [JsonPropertyName("dateFormat")]
        public string DateFormat { get; set; }
        [JsonPropertyName("alignmentVertical")]
        public string AlignmentVertical { get; set; }
    }

    public sealed class ExcelColumnRequest
    {
        [JsonPropertyName("columnNumber")]
        public int ColumnNumber { get; set; }
        [JsonPropertyName("width")]
        public double Width { get; set; }
        [JsonPropertyName("alignmentHorizontal")]
        public string AlignmentHorizontal { get; set; }
        [JsonPropertyName("alignmentVertical")]
        public string AlignmentVertical { get; set; }
    }
}
