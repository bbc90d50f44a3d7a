/*
 * Immutable pairing of an index with an optional command, both set at construction; the command
 * may be null.
 */
using System.Windows.Input;

namespace BabySleepTracker.Areas.Settings.ViewModels.Items
{
    public sealed class OrderChangeButtonItem
    {
        public OrderChangeButtonItem(int topIndex, ICommand? command)
        {
            Index = topIndex;
            Command = command;
        }

        public int Index { get; }

        public ICommand? Command { get; }
    }
}
