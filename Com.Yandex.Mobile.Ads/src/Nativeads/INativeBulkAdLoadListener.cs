/*
 * Provides event-argument types for the bulk-load callbacks, and a Java-side listener that raises
 * .NET events when a batch of native ads loads or fails. Each callback snapshots its own handler
 * field. If the field is null, nothing happens. Otherwise the handler runs with the sender given
 * to the constructor and the callback's argument.
 */
using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Common;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
	public class AdsFailedToLoadEventArgs : EventArgs
	{
		Com.Yandex.Mobile.Ads.Common.AdRequestError p0;

		public AdsFailedToLoadEventArgs (Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
		{
			this.p0 = p0;
		}

		public Com.Yandex.Mobile.Ads.Common.AdRequestError P0 {
			get { return p0; }
		}
	}

	public class AdsLoadedEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the list reference exactly as given. Nothing here copies it or checks it for null.
		/// </summary>
		System.Collections.Generic.IList<Com.Yandex.Mobile.Ads.Nativeads.INativeAd> p0;

		public AdsLoadedEventArgs (System.Collections.Generic.IList<Com.Yandex.Mobile.Ads.Nativeads.INativeAd> p0)
		{
			this.p0 = p0;
		}

		public System.Collections.Generic.IList<Com.Yandex.Mobile.Ads.Nativeads.INativeAd> P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListenerImplementor")]
	internal sealed class INativeBulkAdLoadListenerImplementor : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener
	{
		object sender;
		/// <summary>
		/// The two outcomes have separate fields, so each callback reaches only its own
		/// subscribers.
		/// </summary>
		public EventHandler<AdsFailedToLoadEventArgs> OnAdsFailedToLoadHandler;
		public EventHandler<AdsLoadedEventArgs> OnAdsLoadedHandler;

		public INativeBulkAdLoadListenerImplementor (object sender) :
			base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (this.Handle, "()V");
			this.sender = sender;
		}


		public void OnAdsFailedToLoad (Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
		{
			// The handler is copied to a local first, so it cannot become null between the check
			// and the call.
			var __h = OnAdsFailedToLoadHandler;
			if (__h != null)
				__h (this.sender, new AdsFailedToLoadEventArgs (p0));
		}

		public void OnAdsLoaded (System.Collections.Generic.IList<Com.Yandex.Mobile.Ads.Nativeads.INativeAd> p0)
		{
			var __h = OnAdsLoadedHandler;
			// The list is passed on as received, without copying.
			if (__h != null)
				__h (this.sender, new AdsLoadedEventArgs (p0));
		}

		internal static bool __IsEmpty (global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor value)
		{
			// Returns true only when both handlers are null.
			return value.OnAdsFailedToLoadHandler == null && value.OnAdsLoadedHandler == null;
		}
	}
	
}
