/*
 * View model of a tab page. CustomTabbedPage marks the selected tab active, and ShellContentPage
 * loads only an active tab when it appears.
 */
namespace BabySleepTracker.Infrastructure.ViewModels;

public abstract class TabbedViewModelBase : ViewModelBase
{
    public bool IsActive { get; set; }
}
