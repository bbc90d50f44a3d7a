/*
 * Declares, as a Java-bindable interface, the banner callbacks that go from the ad to the app.
 * Each method is registered with its Java name, its JNI signature and a handler on an invoker
 * class, so calls made on the Java side reach the C# implementation. An implementation must also
 * be a Java peer.
 */
using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;

namespace Com.Yandex.Mobile.Ads.Banner;

/// <summary>
/// The [IBannerAdEventListener] mediates between the banner ad and the application. You
/// can use it to know when ad was clicked or failed to load.
/// </summary>
[global::Android.Runtime.Register("com/yandex/mobile/ads/banner/BannerAdEventListener", "", "Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker")]
public interface IBannerAdEventListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

	[Register ("onAdClicked", "()V", "GetOnAdClickedHandler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, YandexAds.Android")]
	void OnAdClicked ();

	/// <summary>
	/// p0 gives the reason loading failed; AdFailedToLoadEventArgs carries the same error type.
	/// </summary>
	[Register ("onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V", "GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, YandexAds.Android")]
	void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError p0);

	[Register ("onAdLoaded", "()V", "GetOnAdLoadedHandler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, YandexAds.Android")]
	void OnAdLoaded ();

	/// <summary>
	/// The Java signature names the ImpressionData class, while the managed parameter is typed as
	/// the IImpressionData interface.
	/// </summary>
	[Register ("onImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V", "GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, YandexAds.Android")]
	void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0);

	[Register ("onLeftApplication", "()V", "GetOnLeftApplicationHandler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, YandexAds.Android")]
	void OnLeftApplication ();

	[Register ("onReturnedToApplication", "()V", "GetOnReturnedToApplicationHandler:Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerInvoker, YandexAds.Android")]
	void OnReturnedToApplication ();
}
