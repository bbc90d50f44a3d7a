/*
 * Keeps an Entry's text to digits: on each change it checks the new text and, if any character is
 * not a digit, removes every non-digit character.
 */
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Behaviors
{
    public sealed class OnlyNumbersBehavior : BehaviorBase<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        private static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var entry = sender as Entry;
            if (entry == null)
                return;

            // The handler is detached while Text is rewritten so the assignment does not re-enter
            // it, and is reattached at the end.
            entry.TextChanged -= OnEntryTextChanged;
            // Empty or whitespace-only text is left unchanged.
            if (!string.IsNullOrWhiteSpace(args.NewTextValue))
            {
                var listOfDig = args.NewTextValue.ToCharArray().All(char.IsDigit);
                // Example: typing 'a' after '12' gives '12a', which fails the check and is cut
                // back to '12'.
                entry.Text = listOfDig ? args.NewTextValue : new string(args.NewTextValue.Where(char.IsDigit).ToArray());
            }

            entry.TextChanged += OnEntryTextChanged;
        }
    }
}
