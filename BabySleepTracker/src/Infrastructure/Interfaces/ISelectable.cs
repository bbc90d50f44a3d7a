/*
 * A selectable list item that adds display text, a free tag, a selection flag and a settable tap
 * command. The generic form adds an id.
 */
using System.Windows.Input;

namespace BabySleepTracker.Infrastructure.Interfaces
{
    public interface ISelectable : IUiListItem
    {
        string Text { get; }
        object Tag { get; set; }
        bool IsSelected { get; set; }
        ICommand TapCommand { get; set; }
    }

    /// <summary>
    /// Covariant in T because Id is only read.
    /// </summary>
    public interface ISelectable<out T> : ISelectable
    {
        T Id { get; }
    }
}
