/*
 * Carries a header row's text, which is fixed at construction and read-only afterwards.
 */
namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    public sealed class TabletHeaderItem : SleepListCellItemBase
    {
        public TabletHeaderItem(string text)
        {
           Text = text;
        }

        public string Text { get; }
    }
}
