/*
 * Gives every blank cell in each worksheet, from (1,1) up to the largest row and column numbers
 * used, a default background chosen per row; cells that already have a colour stay as they are.
 */
using BabySleepTracker.Models.Rest.Excel.Request;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Services.Excel.Helpers;

public static class ExcelReportHelper
{
    public static void FillCellBackground(ExcelWorkbookRequest workbook)
    {
        foreach (var worksheet in workbook.Worksheets)
        {
            // Each worksheet needs a row and every row a cell, since Max throws on empty
            // sequences.
            var maxRow = worksheet.Rows.Max(x => x.RowNumber);
            var maxColumn = worksheet.Rows.Max(x => x.Cells.Max(y => y.ColumnNumber));

            for (var i = 1; i <= maxRow; i++)
            {
                var defColor = ExcelColors.GetDefaultCellColor(i);

                for (var j = 1; j <= maxColumn; j++)
                {
                    var cell = worksheet.Cell(i, j);
                    if (string.IsNullOrWhiteSpace(cell.Background))
                    {
                        cell.Background = defColor;
                    }
                }
            }   
        }
    }
}
