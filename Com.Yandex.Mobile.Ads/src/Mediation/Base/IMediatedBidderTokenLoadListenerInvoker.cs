/*
 * Wraps a Java object that implements the bidder-token load listener, so managed code can call its
 * two methods. It also gives Java static delegates around n_ methods that forward those calls to a
 * managed listener. Construction validates the handle and keeps a global reference to the object's
 * class for cached method-ID lookups, and Dispose frees that reference. Both calls carry a string,
 * so each outgoing call creates a Java string and each incoming call converts one back.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Mediation.Base;

[global::Android.Runtime.Register ("com/yandex/mobile/ads/mediation/base/MediatedBidderTokenLoadListener", DoNotGenerateAcw=true)]
internal class IMediatedBidderTokenLoadListenerInvoker : global::Java.Lang.Object, IMediatedBidderTokenLoadListener {
	/// <summary>
	/// Single source for the interface class handle and the managed peer type reported below.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/mediation/base/MediatedBidderTokenLoadListener", typeof (IMediatedBidderTokenLoadListenerInvoker));

	private nint class_ref;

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

	public static IMediatedBidderTokenLoadListener? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IMediatedBidderTokenLoadListener> (handle, transfer);
	}

	/// <summary>
	/// Runs inside the base constructor call, so a handle of the wrong class throws
	/// InvalidCastException before the wrapper exists.
	/// </summary>
	static nint Validate (nint handle)
	{
		if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref)) {
			throw new global::System.InvalidCastException (string.Concat ("Unable to convert instance of type '", global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "' to type '", "com.yandex.mobile.ads.mediation.base.MediatedBidderTokenLoadListener", "'."));
		}
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Frees the class reference at most once; zeroing it keeps a repeated Dispose from
		// deleting it twice.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IMediatedBidderTokenLoadListenerInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// The local class reference is promoted to a global one, because local references stop
		// being valid once the current JNI frame ends.
		IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

	static Delegate? cb_onBidderTokenFailedToLoad_Ljava_lang_String_;
#pragma warning disable 0169
	/// <summary>
	/// Creates the delegate over n_OnBidderTokenFailedToLoad_Ljava_lang_String_ on first request
	/// and returns the cached instance afterwards; the static field keeps it reachable.
	/// </summary>
	static Delegate GetOnBidderTokenFailedToLoad_Ljava_lang_String_Handler ()
	{
		if (cb_onBidderTokenFailedToLoad_Ljava_lang_String_ == null)
			cb_onBidderTokenFailedToLoad_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBidderTokenFailedToLoad_Ljava_lang_String_);
		return cb_onBidderTokenFailedToLoad_Ljava_lang_String_;
	}

	static void n_OnBidderTokenFailedToLoad_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<IMediatedBidderTokenLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Copies the Java string into a managed string without taking over the reference. The !
		// only silences the nullable warning, so a null Java string reaches the listener as null.
		string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.OnBidderTokenFailedToLoad (p0!);
	}
#pragma warning restore 0169

	IntPtr id_onBidderTokenFailedToLoad_Ljava_lang_String_;
	public unsafe void OnBidderTokenFailedToLoad (string? p0)
	{
		// The method ID is looked up once per instance against the signature that takes one String
		// and returns void.
		if (id_onBidderTokenFailedToLoad_Ljava_lang_String_ == IntPtr.Zero)
			id_onBidderTokenFailedToLoad_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onBidderTokenFailedToLoad", "(Ljava/lang/String;)V");
		// NewString makes a local reference to a new Java string holding p0. It is released right
		// after the call, so repeated calls within one native frame do not pile up local
		// references.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (native_p0);
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onBidderTokenFailedToLoad_Ljava_lang_String_, __args);
		JNIEnv.DeleteLocalRef (native_p0);
	}

	static Delegate? cb_onBidderTokenLoaded_Ljava_lang_String_;

#pragma warning disable 0169
	static Delegate GetOnBidderTokenLoaded_Ljava_lang_String_Handler ()
	{
		if (cb_onBidderTokenLoaded_Ljava_lang_String_ == null)
			cb_onBidderTokenLoaded_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBidderTokenLoaded_Ljava_lang_String_);
		return cb_onBidderTokenLoaded_Ljava_lang_String_;
	}

	static void n_OnBidderTokenLoaded_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<IMediatedBidderTokenLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Uses the same conversion as the failure path: the token arrives as a Java string and is
		// copied out before forwarding.
		string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.OnBidderTokenLoaded (p0!);
	}
#pragma warning restore 0169

	IntPtr id_onBidderTokenLoaded_Ljava_lang_String_;
	public unsafe void OnBidderTokenLoaded (string? p0)
	{
		if (id_onBidderTokenLoaded_Ljava_lang_String_ == IntPtr.Zero)
			id_onBidderTokenLoaded_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onBidderTokenLoaded", "(Ljava/lang/String;)V");
		// Follows the same create, pass and delete sequence as OnBidderTokenFailedToLoad.
		// DeleteLocalRef must stay after CallVoidMethod, because Java reads the string during the
		// call.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (native_p0);
		JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onBidderTokenLoaded_Ljava_lang_String_, __args);
		JNIEnv.DeleteLocalRef (native_p0);
	}

}
