/*
 * Lets a derived page place an ad banner into its grid, but only when either of two AppFeatures
 * flags is set. The banner is chosen at placement time: on iOS none is created here, and on other
 * platforms AndroidInit picks a secondary banner by store or by country. After placement,
 * connectivity changes and BannerUpdateVisibilityMessage events both go to OnCheckAdv, which
 * re-checks the banner's visibility.
 */
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Controls.Ads;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Const.Ads;
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Common.EventAggregator;
using BabySleepTracker.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Pages;

public abstract class PageWithBanner : SleepTrackerPage
{
    private AdvBannerBase _yandexBanner;

    /// <summary>
    /// The row defaults to 1, and the banner is added to the grid only if one was created.
    /// </summary>
    protected void LocateBanner(Grid grd, int row = 1)
    {
        if (AppFeatures.IsFreeVersion || AppFeatures.IsRuStore)
        {
            if (!DeviceHelper.IsIos)
                AndroidInit();

            if (_yandexBanner != null)
            {
                _yandexBanner.SetValue(Grid.RowProperty, row);
                grd.Children.Add(_yandexBanner);
            }

            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

            EventAggregator.Subscribe<BannerUpdateVisibilityMessage>(this, OnCheckAdv);
        }
        else
        {
            _yandexBanner = null;
        }
    }

    private void AndroidInit()
    {
        if (AppPreferences.StoreForPublish == StoreEnum.RuStore)
        {
            _yandexBanner = GetSecondary(YandexIds.BannerId);
            return;
        }

        // On this path a secondary banner is used only when the lowercased country code matches
        // one of three listed codes. For example, a service result of "KZ" becomes "kz" and
        // matches, while any other code leaves the field unchanged.
        List<string> NonGooglePlayCounties = new List<string>();
        NonGooglePlayCounties.Add("ru");
        NonGooglePlayCounties.Add("by");
        NonGooglePlayCounties.Add("kz");
        var countryCode = DependencyService.Get<ICountryService>().GetCountryCode();
        if (string.IsNullOrEmpty(countryCode))
            countryCode = LanguagePreferences.SelectedLanguage;

        if (NonGooglePlayCounties.Contains(countryCode.ToLower()))
            _yandexBanner = GetSecondary(YandexIds.BannerId);
    }

    private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
    {
        OnCheckAdv();
    }

    private void OnCheckAdv()
    {
        AdmobBannerHelper.CheckBannerVisibility(_yandexBanner);
    }

    private static AdvBannerBase GetSecondary(string bannerId)
    {
        return new AdvBannerSecondary(bannerId, Colors.PageLight, Colors.PageDark)
        {
            IsVisible = NetworkHelper.HasConnection
        };
    }
}
