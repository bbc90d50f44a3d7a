/*
 * Shows one child view at a time inside a grid, chosen by matching the bindable State against a
 * list of StateCondition entries. When State changes to a non-null value, its string form is
 * compared case-insensitively with each condition's State. The first match's Content is added to
 * the grid if it is not there yet and made visible, and every other child is hidden.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class StateContainer : Grid
    {
        private ObservableCollection<StateCondition> _conditions;

        /// <summary>
        /// Created on first access, so callers and XAML can always add items to Conditions.
        /// </summary>
        public ObservableCollection<StateCondition> Conditions => _conditions ?? (_conditions = new ObservableCollection<StateCondition>());

        public static readonly BindableProperty StateProperty =
            BindableProperty.Create(nameof(State), typeof(object), typeof(StateContainer), null, BindingMode.Default, propertyChanged: StateChanged);

        private static void StateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is StateContainer stateContainer))
                return;

            // A null state is ignored, leaving whichever view was last shown still visible.
            if (newValue == null)
                return;

            var newState = newValue.ToString();

            stateContainer.ChooseStateProperty(newState);
        }

        public object State
        {
            get { return GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        private void ChooseStateProperty(string newState)
        {
            if (Conditions == null || Conditions.Count == 0)
                return;

            try
            {
                // Conditions lacking a State or Content are skipped. For example, State set to an
                // enum value Loading gives "Loading", which matches a condition whose State is
                // "loading".
                var item = Conditions.Where(x => x.State != null && x.Content != null).FirstOrDefault(stateCondition => string.Compare(stateCondition.State.ToString(), newState, System.StringComparison.OrdinalIgnoreCase) == 0);
                if (item != null)
                {
                    if (Children.FirstOrDefault(x => x == item.Content) == null)
                        Children.Add(item.Content);

                    // Hides every other child, including ones not declared in Conditions. If
                    // nothing matched, nothing changes.
                    foreach (var view in Children.Where(x => x != item.Content))
                        view.IsVisible = false;

                    item.Content.IsVisible = true;
                }
            }
            catch
            {
                // ignored
            }
        }
    }

    /// <summary>
    /// The ContentProperty attribute lets a child element written inside a StateCondition in XAML
    /// be assigned to Content.
    /// </summary>
    [ContentProperty("Content")]
    public sealed class StateCondition : View
    {
        public object State { get; set; }
        public View Content { get; set; }
    }
}
