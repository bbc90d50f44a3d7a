/*
 * Grid that shows one StateCondition content at a time, picked by comparing the bound State with
 * each condition's State as text. A change to State goes through the static StateChanged callback
 * into ChooseStateProperty. That method adds the matching content to the grid on first use and
 * hides every other child. Conditions must be filled before State changes, because only a change
 * triggers selection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets;

public sealed class StateContainer : Grid
{
    public static readonly BindableProperty StateProperty =
        BindableProperty.Create(
          propertyName: "State",
          returnType: typeof(object),
          declaringType: typeof(StateContainer),
          defaultValue: default(object),
          defaultBindingMode: BindingMode.Default,
          propertyChanged: StateChanged
        );

    /// <summary>
    /// Created lazily by the Conditions getter, so Conditions never returns null.
    /// </summary>
    private ObservableCollection<StateCondition> _conditions;

    public ObservableCollection<StateCondition> Conditions =>
      _conditions ?? (_conditions = new ObservableCollection<StateCondition>());

    private static void StateChanged(BindableObject Bindable, object OldValue, object NewValue)
    {
        StateContainer StateLayout = Bindable as StateContainer;

        if (StateLayout == null)
        {
            return;
        }

        // A null state is ignored, so whatever content is showing stays visible.
        if (NewValue == null)
        {
            return;
        }

        string NewState = NewValue.ToString();

        StateLayout.ChooseStateProperty(NewState);
    }

    public object State
    {
        get { return GetValue(StateProperty); }
        set { SetValue(StateProperty, value); }
    }

    private void ChooseStateProperty(string NewState)
    {
        if ((Conditions == null) ||
            (Conditions.Count == 0))
        {
            return;
        }

        try
        {
            // Matching compares ToString results case-insensitively, so an enum value Sleeping
            // selects a condition whose State is the string sleeping. Conditions missing State or
            // Content are skipped, and among duplicates the first one wins.
            StateCondition Condition =

            Conditions.Where(x => (x.State != null) && (x.Content != null))
                  .FirstOrDefault(StateCondition => string.Compare(StateCondition.State.ToString(), NewState, System.StringComparison.OrdinalIgnoreCase) == 0);

            if (Condition != null)
            {
                if (Children.FirstOrDefault(x => x == Condition.Content) == null)
                {
                    Children.Add(Condition.Content);
                }

                // This hides every other child, including views added to the grid directly. When
                // no condition matches, nothing is changed.
                foreach (var child in Children.Where(x => x != Condition.Content))
                {
                    child.IsVisible = false;
                }

                Condition.Content.IsVisible = true;
            }
        }
        catch
        {
        }
    }
}

[ContentProperty("Content")]
public sealed class StateCondition : View
{
    public object State { get; set; }

    public View Content { get; set; }
}
