using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Areas.Settings.Events
{
    /// <summary>
    /// Represents UI for model which is responsible for Events Stats Visibility management.
    /// </summary>
    public partial class EventsStatsSettingsPage : PageWithBanner
    {
        //========================================================
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public EventsStatsSettingsPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            this.LocateBanner(grdRoot, 1);
        }

        #endregion
    }
}
