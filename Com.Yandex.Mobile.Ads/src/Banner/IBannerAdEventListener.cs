/*
 * Passes banner ad callbacks from Java to .NET events. ImpressionEventArgs carries impression
 * data. IBannerAdEventListenerImplementor is a Java peer that implements IBannerAdEventListener.
 * Each of its callbacks calls the matching EventHandler field, with the sender fixed at
 * construction as the event sender. A callback whose handler field is null does nothing. __IsEmpty
 * tells whether no handler is set at all.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Banner {
	public class ImpressionEventArgs : global::System.EventArgs {
		/// <summary>
		/// The constructor stores the data without any check, so P0 is null whenever OnImpression
		/// receives a null p0.
		/// </summary>
		public ImpressionEventArgs (global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0)
		{
			this.p0 = p0;
		}
		global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0;
		public global::Com.Yandex.Mobile.Ads.Common.IImpressionData P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// The Java name given here must match the one passed to StartCreateInstance in the
	/// constructor, since both refer to the same peer class.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/banner/BannerAdEventListenerImplementor")]
	internal sealed class IBannerAdEventListenerImplementor : global::Java.Lang.Object, IBannerAdEventListener {

		object sender;

		/// <summary>
		/// The Java instance is created through its no-argument constructor ("()V").
		/// TransferLocalRef hands ownership of the new local reference to this object, and
		/// FinishCreateInstance completes the creation using Handle. The sender is stored
		/// afterwards and passed to every handler.
		/// </summary>
		public IBannerAdEventListenerImplementor (object sender) :
			base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yandex/mobile/ads/banner/BannerAdEventListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		public global::System.EventHandler? OnAdClickedHandler;
#pragma warning restore 0649

		public void OnAdClicked ()
		{
			// The handler is copied into a local before the null check, so a handler removed
			// between the check and the call cannot cause a NullReferenceException.
			var t = this.OnAdClickedHandler;
			if (t != null)
				t (this.sender, new global::System.EventArgs ());
		}

#pragma warning disable 0649
		public global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Banner.AdFailedToLoadEventArgs>? OnAdFailedToLoadHandler;
#pragma warning restore 0649

		public void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
		{
			var t = this.OnAdFailedToLoadHandler;
			if (t != null)
				t (this.sender, new global::Com.Yandex.Mobile.Ads.Banner.AdFailedToLoadEventArgs (p0));
		}

#pragma warning disable 0649
		public global::System.EventHandler? OnAdLoadedHandler;
#pragma warning restore 0649

		public void OnAdLoaded ()
		{
			var t = this.OnAdLoadedHandler;
			if (t != null)
				t (this.sender, new global::System.EventArgs ());
		}

#pragma warning disable 0649
		public global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Banner.ImpressionEventArgs>? OnImpressionHandler;
#pragma warning restore 0649

		public void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData? p0)
		{
			var t = this.OnImpressionHandler;
			if (t != null)
				t (this.sender, new global::Com.Yandex.Mobile.Ads.Banner.ImpressionEventArgs (p0));
		}

#pragma warning disable 0649
		public global::System.EventHandler? OnLeftApplicationHandler;
#pragma warning restore 0649

		public void OnLeftApplication ()
		{
			var t = this.OnLeftApplicationHandler;
			if (t != null)
				t (this.sender, new global::System.EventArgs ());
		}

#pragma warning disable 0649
		public global::System.EventHandler? OnReturnedToApplicationHandler;
#pragma warning restore 0649

		public void OnReturnedToApplication ()
		{
			var t = this.OnReturnedToApplicationHandler;
			if (t != null)
				t (this.sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// Returns true only when all six handler fields are null, meaning the listener forwards
		/// nothing.
		/// </summary>
		internal static bool __IsEmpty (IBannerAdEventListenerImplementor value)
		{
			return value.OnAdClickedHandler == null && value.OnAdFailedToLoadHandler == null && value.OnAdLoadedHandler == null && value.OnImpressionHandler == null && value.OnLeftApplicationHandler == null && value.OnReturnedToApplicationHandler == null;
		}
	}
}
