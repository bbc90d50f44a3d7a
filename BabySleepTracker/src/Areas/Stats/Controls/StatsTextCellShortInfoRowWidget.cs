/*
 * Declares the 10- to 14-day variants of the short-info text row. Each class only fixes DaysCount
 * for StatsTextCellShortInfoRowWidgetBase, and all other behaviour comes from that base.
 */
using BabySleepTracker.Models.Stats.StatsValues;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Thickness = Xamarin.Forms.Thickness;

namespace BabySleepTracker.Areas.Stats.Controls
{
    /// <summary>
    /// The number in the class name is only a label. The DaysCount value is what takes effect, so
    /// the two must be kept in step when adding a variant.
    /// </summary>
    public class StatsTextCellShortInfo10RowWidget : StatsTextCellShortInfoRowWidgetBase
    {
        protected override int DaysCount => 10;
    }

    public class StatsTextCellShortInfo11RowWidget : StatsTextCellShortInfoRowWidgetBase
    {
        protected override int DaysCount => 11;
    }

    public class StatsTextCellShortInfo12RowWidget : StatsTextCellShortInfoRowWidgetBase
    {
        protected override int DaysCount => 12;
    }

    public class StatsTextCellShortInfo13RowWidget : StatsTextCellShortInfoRowWidgetBase
    {
        protected override int DaysCount => 13;
    }

    public class StatsTextCellShortInfo14RowWidget : StatsTextCellShortInfoRowWidgetBase
    {
        protected override int DaysCount => 14;
    }
}
