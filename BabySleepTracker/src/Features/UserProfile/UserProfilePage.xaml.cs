/*
 * Code-behind for the user profile page: it keeps the toolbar in step with the view model's State.
 * While the page is visible it listens for UserProfileUpdateToolbarMessage and rebuilds the
 * toolbar on each one. It also builds the toolbar once in the constructor.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using System;
using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Models.Common.EventAggregator;

namespace BabySleepTracker.Features.UserProfile
{
    public partial class UserProfilePage : PageWithBanner
    {
        #region -- Overrides --

        protected override void OnAppearing()
        {
            // The subscription only lasts while the page is shown, so State changes made while it
            // is hidden do not touch the toolbar until it appears again.
            EventAggregator.Subscribe<UserProfileUpdateToolbarMessage>(this, UpdateToolbar);

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            EventAggregator.Unsubscribe<UserProfileUpdateToolbarMessage>(this);

            base.OnDisappearing();
        }

        #endregion

        #region -- Ctor --

        public UserProfilePage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);

            // Builds the toolbar once at construction, before any message arrives, so
            // BindingContext must already hold the view model here.
            UpdateToolbar();
        }

        #endregion

        #region -- Private helpers --

        private void UpdateToolbar()
        {
            // Clears first so repeated messages never stack duplicate settings items.
            ToolbarItems.Clear();

            // Throws if BindingContext is not a UserProfileViewModel; a null BindingContext fails
            // at the State read below.
            var vm =(UserProfileViewModel) BindingContext;

            // In the RegistrationAndLogin state the toolbar stays empty.
            if (vm.State == UserProfilePageStateEnum.UserProfile)
            {
                ToolbarItems.Add(new ToolbarItem { IconImageSource = Icons.SettingsMenuIcon, Command = vm.GoToSettings });
            }
        }

        #endregion
    }
}
