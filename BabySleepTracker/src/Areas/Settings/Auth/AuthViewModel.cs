/*
 * View model with no state or behavior beyond ViewModelBase.
 */
using BabySleepTracker.Infrastructure.ViewModels;

namespace BabySleepTracker.Areas.Settings.Auth
{
    public sealed class AuthViewModel : ViewModelBase
    {
        public AuthViewModel()
        {
        }
    }
}
