/*
 * Code-behind for AuthPage, whose XAML is compiled at build time; the constructor only loads that
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Auth
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthPage : SleepTrackerPage
    {
        public AuthPage()
        {
            InitializeComponent();
        }
    }
}
