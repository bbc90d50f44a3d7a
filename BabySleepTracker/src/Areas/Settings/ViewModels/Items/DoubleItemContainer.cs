/*
 * Holds a pair of same-typed items as settable LeftItem and RightItem properties.
 */
namespace BabySleepTracker.Areas.Settings.ViewModels.Items
{
    public abstract class DoubleItemContainer<T>
    {
        protected DoubleItemContainer()
        {
        }

        public T LeftItem { get; set; }
        public T RightItem { get; set; }
    }
}
