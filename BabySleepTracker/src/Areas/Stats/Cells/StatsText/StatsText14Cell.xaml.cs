/*
 * Code-behind for the fourteen-day text stats cell; the constructor loads its XAML layout.
 */
namespace BabySleepTracker.Areas.Stats.Cells.StatsText;

/// <summary>
/// Текстовая ячейка графика
/// </summary>
public partial class StatsText14Cell
{
    /// <summary>
    /// .ctor
    /// </summary>
    public StatsText14Cell()
    {
        // Builds the XAML-declared child views; without this call the cell renders empty.
        InitializeComponent();
    }
}
