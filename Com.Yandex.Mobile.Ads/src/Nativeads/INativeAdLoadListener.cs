/*
 * Provides event-argument types that carry each callback's parameter, and a Java-side listener
 * that turns native-ad load callbacks into .NET events. Each callback reads only its own handler
 * field. If that field is null, the callback does nothing. Otherwise it raises the handler with
 * the sender stored at construction and the callback argument wrapped in the matching EventArgs
 * type.
 */
using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		Com.Yandex.Mobile.Ads.Common.AdRequestError p0;

		public AdFailedToLoadEventArgs (Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
		{
			this.p0 = p0;
		}

		public Com.Yandex.Mobile.Ads.Common.AdRequestError P0 {
			get { return p0; }
		}
	}

	public class AdLoadedEventArgs : EventArgs
	{
		Com.Yandex.Mobile.Ads.Nativeads.INativeAd p0;

		public AdLoadedEventArgs (Com.Yandex.Mobile.Ads.Nativeads.INativeAd p0)
		{
			this.p0 = p0;
		}

		public Com.Yandex.Mobile.Ads.Nativeads.INativeAd P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/nativeads/NativeAdLoadListenerImplementor")]
	internal sealed class INativeAdLoadListenerImplementor : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener
	{
		object sender;
		/// <summary>
		/// The two outcomes have separate handler fields, so a subscriber to one is never invoked
		/// for the other.
		/// </summary>
		public EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoadHandler;
		public EventHandler<AdLoadedEventArgs> OnAdLoadedHandler;

		public INativeAdLoadListenerImplementor (object sender) :
			base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yandex/mobile/ads/nativeads/NativeAdLoadListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (this.Handle, "()V");
			this.sender = sender;
		}

		public void OnAdFailedToLoad (Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
		{
			// The handler is read once into a local, so it cannot turn null between the check and
			// the call.
			var __h = OnAdFailedToLoadHandler;
			if (__h != null)
				__h (this.sender, new AdFailedToLoadEventArgs (p0));
		}

		public void OnAdLoaded (Com.Yandex.Mobile.Ads.Nativeads.INativeAd p0)
		{
			// Same snapshot pattern as the failure path. A null ad is passed through unchanged
			// into AdLoadedEventArgs.
			var __h = OnAdLoadedHandler;
			if (__h != null)
				__h (this.sender, new AdLoadedEventArgs (p0));
		}

		internal static bool __IsEmpty (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor value)
		{
			// Returns false as soon as either handler is attached.
			return value.OnAdFailedToLoadHandler == null && value.OnAdLoadedHandler == null;
		}
	}
	
}
