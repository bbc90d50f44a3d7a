/*
 * Turns the two bidder-token callbacks from Java into .NET events. OnBidderTokenLoaded and
 * OnBidderTokenFailedToLoad each read their handler field and, when a delegate is attached, raise
 * it with the stored sender and the callback's string wrapped in its EventArgs type. The object is
 * constructed together with its Java peer, so Java can hold it as the listener.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Mediation.Base;

public class BidderTokenFailedToLoadEventArgs : global::System.EventArgs
{
	public BidderTokenFailedToLoadEventArgs (string p0)
	{
		this.p0 = p0;
	}

	string p0;
	public string P0 {
		get { return p0; }
	}
}

public class BidderTokenLoadedEventArgs : global::System.EventArgs
{
	public BidderTokenLoadedEventArgs (string p0)
	{
		this.p0 = p0;
	}

	string p0;
	public string P0 {
		get { return p0; }
	}
}

[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/mediation/base/MediatedBidderTokenLoadListenerImplementor")]
internal sealed class IMediatedBidderTokenLoadListenerImplementor : global::Java.Lang.Object, IMediatedBidderTokenLoadListener {
	object sender;

	public IMediatedBidderTokenLoadListenerImplementor (object? sender): base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yandex/mobile/ads/mediation/base/MediatedBidderTokenLoadListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
	{
		global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
		this.sender = sender;
	}

#pragma warning disable 0169
	public System.EventHandler<BidderTokenFailedToLoadEventArgs> OnBidderTokenFailedToLoadHandler;
	public System.EventHandler<BidderTokenLoadedEventArgs> OnBidderTokenLoadedHandler;

	public void OnBidderTokenFailedToLoad (global::System.String p0)
	{
		// Reading the field into a local before the null check keeps a concurrent unsubscribe from
		// turning the call into a null invocation.
		var __h = OnBidderTokenFailedToLoadHandler;
		if (__h != null)
			__h (sender, new BidderTokenFailedToLoadEventArgs (p0));
	}

	public void OnBidderTokenLoaded (global::System.String p0)
	{
		var __h = OnBidderTokenLoadedHandler;
		if (__h != null)
			__h (sender, new BidderTokenLoadedEventArgs (p0));
	}
#pragma warning restore 0169

	internal static bool __IsEmpty (IMediatedBidderTokenLoadListenerImplementor value)
	{
		// True only when neither handler field holds a delegate.
		return value.OnBidderTokenFailedToLoadHandler == null &&
		value.OnBidderTokenLoadedHandler == null;
	}
}
