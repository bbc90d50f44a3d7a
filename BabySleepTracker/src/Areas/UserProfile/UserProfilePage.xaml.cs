/*
 * Builds the user profile page and keeps its toolbar in step with the view model's login state.
 * The toolbar is built once in the constructor and rebuilt on each UserProfileUpdateToolbarMessage
 * received while the page is visible.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BabySleepTracker.Areas.Settings.Auth;
using BabySleepTracker.Areas.UserProfile.Widget;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Resources;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.UserProfile
{
	[SuppressMessage( "Design", "XA0005:Uilabel not localizable", Justification = "<Pending>" )]
	[XamlCompilation( XamlCompilationOptions.Compile )]
	public partial class UserProfilePage : PageWithBanner
	{
		protected override void OnAppearing()
		{
			// Subscribed only while visible, so toolbar updates sent while the page is off screen
			// are not received.
			EventAggregator.Subscribe<UserProfileUpdateToolbarMessage>( this, UpdateToolbar );

			base.OnAppearing();
		}

		protected override void OnDisappearing()
		{
			EventAggregator.Unsubscribe<UserProfileUpdateToolbarMessage>( this );

			base.OnDisappearing();
		}

		public UserProfilePage()
		{
			InitializeComponent();

			if( DeviceHelper.IsIos )
				this.CreateBackButton();

			LocateBanner( grdRoot, 1 );

			// Runs after InitializeComponent because UpdateToolbar casts BindingContext to
			// UserProfileViewModel, which fails if it is unset or another type.
			UpdateToolbar();
		}

		private void UpdateToolbar()
		{
			// Clearing first stops repeated messages from adding a second Logout item. Any state
			// other than LoggedUser leaves the toolbar empty.
			ToolbarItems.Clear();

			var viewModel = (UserProfileViewModel)BindingContext;

			if( viewModel.State == AuthPageStateEnum.LoggedUser )
				ToolbarItems.Add( new ToolbarItem
				                  {
					                  Text = "Logout",
					                  Command = viewModel.LogoutCommand
				                  } );
		}
	}
}
