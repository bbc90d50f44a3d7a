/*
 * Builds the adviser list page from its XAML, then positions the inherited banner inside the root
 * grid.
 */
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Adviser.List.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdviserListPage : PageWithBanner
    {
        public AdviserListPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates grdRoot.
            LocateBanner(grdRoot, 1);
        }
    }
}
