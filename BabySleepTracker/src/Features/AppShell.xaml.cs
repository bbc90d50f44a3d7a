/*
 * Builds the app's Shell in code. After the XAML part loads, it creates one TabBar with sleep,
 * event, stats and menu tabs and exposes the shell through a static property. Through that
 * property, other code can return to the first tab, or show or hide the events tab when the
 * feature flag changes.
 */
using System;
using BabySleepTracker.Features.Events.EventList;
using BabySleepTracker.Features.Menu;
using BabySleepTracker.Features.Sleeps.SleepList.Pages;
using BabySleepTracker.Features.Stats.Views;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Features
{
    public partial class AppShell : Shell
    {
        /// <summary>
        /// This is set in the constructor, so it refers to the most recently created shell.
        /// </summary>
        public static AppShell Instance { get; private set; }

        public AppShell()
        {
            // This applies the XAML style and flyout colors before the tabs are added.
            InitializeComponent();
            Instance = this;
            
            var tabBar = new TabBar();
            // Each tab holds a DataTemplate, so its page is created when the tab is first shown
            // rather than here. The order of tabs matters because the index-based methods below
            // rely on it.
            tabBar.Items.Add(new Tab
            {
                Icon = "ic_tab_sleep",
                Title = LocalizedResources.Sleeps,
                Items = { new ShellContent { ContentTemplate = new DataTemplate(typeof(SleepListPage)) } }
            });
            // Visibility is read from AppFeatures.WithEvents only at this point;
            // UpdateEventsVisible refreshes it later.
            tabBar.Items.Add(new Tab
            {
                Icon = Icons.EventIcon,
                Title = LocalizedResources.Events,
                IsVisible = AppFeatures.WithEvents,
                Items = { new ShellContent { ContentTemplate = new DataTemplate(typeof(EventListPage)) } }
            });
            tabBar.Items.Add(new Tab
            {
                Icon = "ic_tab_stats",
                Title = LocalizedResources.Stats,
                Items = { new ShellContent { ContentTemplate = new DataTemplate(typeof(SleepStatsPage)) } }
            });
            tabBar.Items.Add(new Tab
            {
                Icon = "ic_dots",
                Title = LocalizedResources.Menu,
                Items = { new ShellContent { ContentTemplate = new DataTemplate(typeof(MenuPage)) } }
            });
            Items.Add(tabBar);
        }

        public void OpenHomeScreen()
        {
            // Items[0] is the TabBar, and its Items[0] is the sleeps tab.
            CurrentItem = Items[0];
            Items[0].CurrentItem = Items[0].Items[0];
        }

        public void UpdateEventsVisible()
        {
            // Items[1] is the events tab because it was added second.
            Items[0].Items[1].IsVisible = AppFeatures.WithEvents;
        }

        private static FlyoutItem CreateFlyoutItem(Type pageType, string title, ImageSource icon)
        {
            var item = new FlyoutItem
            {
                Title = title,
                Icon = icon,
                Items = { new Tab { Items = { new ShellContent { ContentTemplate = new DataTemplate(pageType) } } } }
            };
            return item;
        }

        private void OnDisplayChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            SetIdiomProperties();
        }

        void SetIdiomProperties()
        {
            if (DeviceHelper.IsPhone)
            {
                FlyoutBehavior = FlyoutBehavior.Flyout;
                FlyoutIcon = DeviceHelper.IsIos ? Icons.HamburgerIcon : null;
                return;
            }

            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
            {
                FlyoutBehavior = FlyoutBehavior.Flyout;
                FlyoutIcon = DeviceHelper.IsIos ? Icons.HamburgerIcon : null;
                return;
            }

            FlyoutBehavior = FlyoutBehavior.Locked;
            FlyoutIcon = null;
            
        }
    }
}
