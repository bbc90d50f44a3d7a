/*
 * Turns Java callbacks of the interstitial ad listener into .NET events. Each listener method
 * reads its handler field and, if a delegate is attached, raises it with the stored sender and an
 * EventArgs object. Where the callback has an argument, that argument is wrapped in
 * AdFailedToLoadEventArgs or ImpressionEventArgs. The implementor is created together with its
 * Java peer, so Java code can hold it as a listener while managed code attaches delegates to the
 * public handler fields. __IsEmpty reports when no handler is attached.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Interstitial;

public class AdFailedToLoadEventArgs : global::System.EventArgs
{
	/// <summary>
	/// Keeps the error passed to the load-failure callback as given; a null error is stored and
	/// later returned by P0 unchanged.
	/// </summary>
	public AdFailedToLoadEventArgs (global::Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
	{
		this.p0 = p0;
	}

	global::Com.Yandex.Mobile.Ads.Common.AdRequestError p0;
	public global::Com.Yandex.Mobile.Ads.Common.AdRequestError P0 {
		get { return p0; }
	}
}

public class ImpressionEventArgs : global::System.EventArgs
{
	public ImpressionEventArgs (global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0)
	{
		this.p0 = p0;
	}

	global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0;
	public global::Com.Yandex.Mobile.Ads.Common.IImpressionData P0 {
		get { return p0; }
	}
}

[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/interstitial/InterstitialAdEventListenerImplementor")]
internal sealed class IInterstitialAdEventListenerImplementor : global::Java.Lang.Object, IInterstitialAdEventListener {
	object sender;

	/// <summary>
	/// The Java object is first created through its no-argument constructor "()V", and
	/// TransferLocalRef hands the wrapper ownership of the returned local reference.
	/// FinishCreateInstance then completes the pairing with this handle before the sender is
	/// stored.
	/// </summary>
	public IInterstitialAdEventListenerImplementor (object? sender): base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yandex/mobile/ads/interstitial/InterstitialAdEventListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
	{
		global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
		// Passed as the sender to every handler below; it may be null, since the parameter allows
		// it.
		this.sender = sender;
	}

#pragma warning disable 0169
	public System.EventHandler OnAdClickedHandler;
	public System.EventHandler OnAdDismissedHandler;
	public System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoadHandler;
	public System.EventHandler OnAdLoadedHandler;
	public System.EventHandler OnAdShownHandler;
	public System.EventHandler<ImpressionEventArgs> OnImpressionHandler;
	public System.EventHandler OnLeftApplicationHandler;
	public System.EventHandler OnReturnedToApplicationHandler;

	public void OnAdClicked ()
	{
		// The field is copied to a local first, so a delegate removed between the null check and
		// the call is never invoked as null; the other callbacks follow the same pattern.
		var __h = OnAdClickedHandler;
		if (__h != null)
			__h (sender, new System.EventArgs ());
	}

	public void OnAdDismissed ()
	{
		var __h = OnAdDismissedHandler;
		if (__h != null)
			__h (sender, new System.EventArgs ());
	}

	public void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
	{
		var __h = OnAdFailedToLoadHandler;
		if (__h != null)
			__h (sender, new AdFailedToLoadEventArgs (p0));
	}

	public void OnAdLoaded ()
	{
		var __h = OnAdLoadedHandler;
		if (__h != null)
			__h (sender, new System.EventArgs ());
	}

	public void OnAdShown ()
	{
		var __h = OnAdShownHandler;
		if (__h != null)
			__h (sender, new System.EventArgs ());
	}

	public void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0)
	{
		var __h = OnImpressionHandler;
		if (__h != null)
			__h (sender, new ImpressionEventArgs (p0));
	}

	public void OnLeftApplication ()
	{
		var __h = OnLeftApplicationHandler;
		if (__h != null)
			__h (sender, new System.EventArgs ());
	}

	public void OnReturnedToApplication ()
	{
		var __h = OnReturnedToApplicationHandler;
		if (__h != null)
			__h (sender, new System.EventArgs ());
	}
#pragma warning restore 0169

	internal static bool __IsEmpty (IInterstitialAdEventListenerImplementor value)
	{
		// True only when all eight handler fields are null, so no callback would reach managed
		// code.
		return value.OnAdClickedHandler == null &&
		value.OnAdDismissedHandler == null &&
		value.OnAdFailedToLoadHandler == null &&
		value.OnAdLoadedHandler == null &&
		value.OnAdShownHandler == null &&
		value.OnImpressionHandler == null &&
		value.OnLeftApplicationHandler == null &&
		value.OnReturnedToApplicationHandler == null;
	}
}
