/*
 * Lets managed code call a Java object that implements the interstitial ad listener interface, and
 * lets Java reach managed implementations of it. The constructor checks the Java handle, then
 * keeps a global reference to the object's runtime class. Each outgoing call uses that reference
 * to look up and cache its method ID before calling through JNI. In the other direction, each
 * callback has a static delegate, built on first request, around an n_ method that resolves the
 * managed listener for the Java handle and forwards the call. Dispose releases the class
 * reference.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Interstitial;

[global::Android.Runtime.Register ("com/yandex/mobile/ads/interstitial/InterstitialAdEventListener", DoNotGenerateAcw=true)]
internal class IInterstitialAdEventListenerInvoker : global::Java.Lang.Object, IInterstitialAdEventListener {
	/// <summary>
	/// Binds this type to the Java interface type; java_class_ref, JniPeerMembers and ThresholdType
	/// all read from this one static instance.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/interstitial/InterstitialAdEventListener", typeof (IInterstitialAdEventListenerInvoker));

	/// <summary>
	/// Global reference to the wrapped object's own Java class, created in the constructor and
	/// deleted in Dispose; zero means none is held.
	/// </summary>
	private nint class_ref;

	/// <summary>
	/// Handle of the interface class itself, used only by Validate to test whether a handle
	/// implements the interface.
	/// </summary>
	static nint java_class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2092:DynamicallyAccessedMembers", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers? JniPeerMembers {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get {
			return _members;
		}
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2092:DynamicallyAccessedMembers", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override nint ThresholdClass {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return class_ref; }
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2092:DynamicallyAccessedMembers", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Resolves a raw JNI handle to the listener interface through the runtime's object lookup;
	/// transfer states who owns the handle afterwards.
	/// </summary>
	public static IInterstitialAdEventListener? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (handle, transfer);
	}

	/// <summary>
	/// Runs inside the base constructor call. A handle to an object that does not implement the
	/// interface is rejected with an InvalidCastException naming both classes, before any wrapper
	/// state is built.
	/// </summary>
	static nint Validate (nint handle)
	{
		if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref)) {
			throw new global::System.InvalidCastException (string.Concat ("Unable to convert instance of type '", global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "' to type '", "com.yandex.mobile.ads.interstitial.InterstitialAdEventListener", "'."));
		}
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Deletes the class reference and zeroes it, so a second Dispose does not free it again;
		// the base then releases the object handle.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IInterstitialAdEventListenerInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass returns a local reference that is valid only in the current native frame.
		// It is promoted to a global reference for later calls, and the local one is freed at
		// once.
		IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

	static Delegate? cb_onAdClicked;
#pragma warning disable 0169
	/// <summary>
	/// Builds the delegate around n_OnAdClicked on first request and returns the same instance
	/// afterwards. Keeping it in a static field keeps it reachable while native code may call it.
	/// Every other Get...Handler method here follows this pattern.
	/// </summary>
	static Delegate GetOnAdClickedHandler ()
	{
		if (cb_onAdClicked == null)
			cb_onAdClicked = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdClicked);
		return cb_onAdClicked;
	}

	/// <summary>
	/// Entry point for a call from Java. It finds the managed listener for native__this with
	/// DoNotTransfer, which leaves the caller's reference with Java, and then forwards the call.
	/// The null-forgiving operator performs no check, so an unresolved handle fails at the call.
	/// </summary>
	static void n_OnAdClicked (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnAdClicked ();
	}
#pragma warning restore 0169

	/// <summary>
	/// Method ID cache for this instance, zero until the first call.
	/// </summary>
	IntPtr id_onAdClicked;
	public unsafe void OnAdClicked ()
	{
		// Looks up onAdClicked with the JNI signature "()V" (no arguments, void result) on the
		// object's class once per instance, then invokes it on the wrapped Java object.
		if (id_onAdClicked == IntPtr.Zero)
			id_onAdClicked = JNIEnv.GetMethodID (class_ref, "onAdClicked", "()V");
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAdClicked);
	}

	static Delegate? cb_onAdDismissed;
#pragma warning disable 0169
	static Delegate GetOnAdDismissedHandler ()
	{
		if (cb_onAdDismissed == null)
			cb_onAdDismissed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdDismissed);
		return cb_onAdDismissed;
	}

	static void n_OnAdDismissed (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnAdDismissed ();
	}
#pragma warning restore 0169

	IntPtr id_onAdDismissed;
	public unsafe void OnAdDismissed ()
	{
		if (id_onAdDismissed == IntPtr.Zero)
			id_onAdDismissed = JNIEnv.GetMethodID (class_ref, "onAdDismissed", "()V");
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAdDismissed);
	}

	/// <summary>
	/// Static, so the delegate for this callback is shared by every invoker instance.
	/// </summary>
	static Delegate? cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
#pragma warning disable 0169
	static Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
	{
		if (cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ == null)
			cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
		return cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
	}

	/// <summary>
	/// Works like n_OnAdClicked, but also resolves the AdRequestError argument from its handle,
	/// again without taking ownership of it.
	/// </summary>
	static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.OnAdFailedToLoad (p0);
	}
#pragma warning restore 0169

	IntPtr id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
	public unsafe void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError? p0)
	{
		if (id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ == IntPtr.Zero)
			id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ = JNIEnv.GetMethodID (class_ref, "onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V");
		// The single argument goes into a one-element JValue array on the stack. The array lasts
		// only until this method returns, so it needs no freeing; the signature string above must
		// match this argument list.
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_, __args);
	}

	static Delegate? cb_onAdLoaded;
#pragma warning disable 0169
	static Delegate GetOnAdLoadedHandler ()
	{
		if (cb_onAdLoaded == null)
			cb_onAdLoaded = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdLoaded);
		return cb_onAdLoaded;
	}

	static void n_OnAdLoaded (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnAdLoaded ();
	}
#pragma warning restore 0169

	IntPtr id_onAdLoaded;
	public unsafe void OnAdLoaded ()
	{
		if (id_onAdLoaded == IntPtr.Zero)
			id_onAdLoaded = JNIEnv.GetMethodID (class_ref, "onAdLoaded", "()V");
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAdLoaded);
	}

	static Delegate? cb_onAdShown;
#pragma warning disable 0169
	static Delegate GetOnAdShownHandler ()
	{
		if (cb_onAdShown == null)
			cb_onAdShown = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdShown);
		return cb_onAdShown;
	}

	static void n_OnAdShown (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnAdShown ();
	}
#pragma warning restore 0169

	IntPtr id_onAdShown;
	public unsafe void OnAdShown ()
	{
		if (id_onAdShown == IntPtr.Zero)
			id_onAdShown = JNIEnv.GetMethodID (class_ref, "onAdShown", "()V");
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onAdShown);
	}

	static Delegate? cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
#pragma warning disable 0169
	static Delegate GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler ()
	{
		if (cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ == null)
			cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_);
		return cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
	}

	static void n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The impression data handle is resolved to the IImpressionData interface in the same way
		// before the call.
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IImpressionData> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.OnImpression (p0);
	}
#pragma warning restore 0169

	IntPtr id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
	/// <summary>
	/// Uses the same pattern as OnAdFailedToLoad: a cached ID for the ImpressionData signature,
	/// then the object passed as a single JValue.
	/// </summary>
	public unsafe void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData? p0)
	{
		if (id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ == IntPtr.Zero)
			id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ = JNIEnv.GetMethodID (class_ref, "onImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_, __args);
	}

	static Delegate? cb_onLeftApplication;
#pragma warning disable 0169
	static Delegate GetOnLeftApplicationHandler ()
	{
		if (cb_onLeftApplication == null)
			cb_onLeftApplication = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnLeftApplication);
		return cb_onLeftApplication;
	}

	static void n_OnLeftApplication (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnLeftApplication ();
	}
#pragma warning restore 0169

	IntPtr id_onLeftApplication;
	public unsafe void OnLeftApplication ()
	{
		if (id_onLeftApplication == IntPtr.Zero)
			id_onLeftApplication = JNIEnv.GetMethodID (class_ref, "onLeftApplication", "()V");
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onLeftApplication);
	}

	static Delegate? cb_onReturnedToApplication;
#pragma warning disable 0169
	static Delegate GetOnReturnedToApplicationHandler ()
	{
		if (cb_onReturnedToApplication == null)
			cb_onReturnedToApplication = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnReturnedToApplication);
		return cb_onReturnedToApplication;
	}

	static void n_OnReturnedToApplication (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<IInterstitialAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnReturnedToApplication ();
	}
#pragma warning restore 0169

	IntPtr id_onReturnedToApplication;
	/// <summary>
	/// Last of the eight outgoing calls; like the other no-argument ones, it caches its ID under
	/// the "()V" signature.
	/// </summary>
	public unsafe void OnReturnedToApplication ()
	{
		if (id_onReturnedToApplication == IntPtr.Zero)
			id_onReturnedToApplication = JNIEnv.GetMethodID (class_ref, "onReturnedToApplication", "()V");
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onReturnedToApplication);
	}

}
