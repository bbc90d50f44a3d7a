/*
 * Turns Java image-loading callbacks into a .NET event. The constructor creates the Java peer and
 * keeps the sender, and each OnFinishLoadingImages call raises Handler with that sender and empty
 * EventArgs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/nativeads/NativeAdImageLoadingListenerImplementor")]
	internal sealed class INativeAdImageLoadingListenerImplementor : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener
	{
		object sender;
		public EventHandler Handler;

		public INativeAdImageLoadingListenerImplementor (object sender) :
			base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yandex/mobile/ads/nativeads/NativeAdImageLoadingListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (this.Handle, "()V");
			this.sender = sender;
		}

		public void OnFinishLoadingImages ()
		{
			// Handler is copied to a local first, so it cannot become null between the check and
			// the call.
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new EventArgs (){ });
		}

		/// <summary>
		/// Returns true when no handler is attached.
		/// </summary>
		internal static bool __IsEmpty (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
	
}
