using BabySleepTracker.Areas.Events.List;
using BabySleepTracker.Areas.Sleeps.SleepList.Pages;
using BabySleepTracker.Areas.Stats.Views;
using BabySleepTracker.Areas.SystemMenu;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using System;
using System.Linq;
using Xamarin.Forms;
using Tool = Xamarin.Essentials;

namespace BabySleepTracker.Areas
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            Instance = this;
            var tabBar = new TabBar();
            tabBar.Items.Add(new Tab
            {
                Icon = "ic_tab_sleep",
                Title = LocalizedResources.Sleeps,
                Items =
                    {
                        new ShellContent
                        {
                            ContentTemplate = new DataTemplate(typeof(SleepListPage))
                        }
                    }
            });
            tabBar.Items.Add(new Tab
            {
                Icon = Icons.EventIcon,
                Title = LocalizedResources.Events,
                IsVisible = AppFeatureHelper.WithEvents,
                Items =
                    {
                        new ShellContent
                        {
                            ContentTemplate = new DataTemplate(typeof(EventsListPage))
                        }
                    }
            });
            tabBar.Items.Add(new Tab
            {
                Icon = "ic_tab_stats",
                Title = LocalizedResources.Stats,
                Items =
                    {
                        new ShellContent
                        {
                            ContentTemplate = new DataTemplate(typeof(SleepStatsPage))
                        }
                    }
            });
            tabBar.Items.Add(new Tab
            {
                Icon = "ic_dots",
                Title = LocalizedResources.Menu,
                Items =
                    {
                        new ShellContent
                        {
                            ContentTemplate = new DataTemplate(typeof(SystemMenuPage)),
                        }
                    }
            });
            Items.Add(tabBar);
        }

        public static AppShell Instance { get; private set; }

        static FlyoutItem CreateFlyoutItem(Type pageType, string title, ImageSource icon) => new FlyoutItem
        {
            Title = title,
            Icon = icon,
            Items =
            {
                new Tab
                {
                    Items =
                    {
                        new ShellContent
                        {
                            ContentTemplate = new DataTemplate(pageType)
                        }
                    }
                }
            }
        };

        public void OpenHomeScreen() => CurrentItem = Items.First();

        public void UpdateEventsVisible() => Items[0].Items[1].IsVisible = AppFeatureHelper.WithEvents;

        #region DeviceOrientation

        void OnDisplayChanged(object sender, Tool.DisplayInfoChangedEventArgs e) => SetIdiomProperties();

        void SetIdiomProperties()
        {
            if (DeviceHelper.IsPhone)
            {
                // phones would always be portrait
                FlyoutBehavior = FlyoutBehavior.Flyout;

                // there is no shell hamburger icon on android or ios since the tabs are in the hamburger menu
                // it is important to check devices to prevent setting this on a flyout page (windows or android tablet)
                FlyoutIcon = DeviceHelper.IsIos ? Icons.HamburgerIcon : default;
            }
            else if (Tool.DeviceDisplay.MainDisplayInfo.Orientation == Tool.DisplayOrientation.Portrait)
            {
                // for tablets which can be either landscape or portrait
                FlyoutBehavior = FlyoutBehavior.Flyout;

                // there is no shell hamburger icon on android or ios since the tabs are in the hamburger menu
                // it is important to check devices to prevent setting this on a flyout page (windows or android tablet)
                FlyoutIcon = DeviceHelper.IsIos ? Icons.HamburgerIcon : default;
            }
            else
            {
                // the menu is always visible in landscape
                FlyoutBehavior = FlyoutBehavior.Locked;

                // there is no shell hamburger icon on landscape
                FlyoutIcon = default;
            }
        }

        #endregion
    }
}
