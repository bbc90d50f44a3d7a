/*
 * View model of a popup that returns a value. PopupBaseWithResult reads GetResult when the user
 * confirms, and reports a dismissal instead when IsModified is false.
 */
namespace BabySleepTracker.Infrastructure.ViewModels;

public abstract class PopupViewModelBase<T> : ViewModelBase
{
    /// <summary>
    /// The value the popup opened with.
    /// </summary>
    protected T Original { get; set; }

    public abstract T GetResult();

    public abstract bool IsModified { get; }
}
