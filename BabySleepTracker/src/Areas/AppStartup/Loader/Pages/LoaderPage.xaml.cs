/*
 * Code-behind for a page whose XAML is compiled at build time; its constructor builds the page
 * from that markup, and it exposes one constant key string.
 */
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

using Xamarin.Forms.Xaml;

using Xamarin.CommunityToolkit.Extensions;

using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Controls.Borders;

using XamarinForms.Core.Pages;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.Controls;

namespace BabySleepTracker.Areas.AppStartup.Loader.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoaderPage : SleepTrackerPage
	{
        /// <summary>
        /// Expression-bodied, so each read returns the same literal text.
        /// </summary>
        public static string SleepFromWidgetKey => "SleepFromWidgetKey";

		public LoaderPage ()
		{
			// Builds the controls declared in the page's XAML; named elements are not available
			// until this call has run.
			InitializeComponent ();
		}
	}
}
