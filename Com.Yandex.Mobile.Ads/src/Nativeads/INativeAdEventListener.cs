/*
 * Bridges the NativeAdEventListener callbacks between Java and managed code in both directions.
 * INativeAdEventListenerInvoker wraps a Java listener for managed callers: it validates the
 * handle, holds a global class reference and caches one method ID per callback, while its static
 * n_ methods carry Java calls into a managed implementation. INativeAdEventListenerImplementor
 * goes the other way. It creates a Java instance of its own registered class and turns each
 * callback into a .NET event raised with the stored sender. ImpressionEventArgs carries the
 * impression data for that event.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAdEventListener']"
	[Register ("com/yandex/mobile/ads/nativeads/NativeAdEventListener", DoNotGenerateAcw=true)]
	internal class INativeAdEventListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener {
		/// <summary>
		/// Peer metadata for the listener interface, shared by all instances and used the same way
		/// as in the NativeAd invoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdEventListener", typeof (INativeAdEventListenerInvoker));

		/// <summary>
		/// Global reference to the wrapped listener's concrete class, set in the constructor and
		/// released in Dispose; all four method IDs are looked up on it.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener> (handle, transfer);
		}

		/// <summary>
		/// Called while the base constructor's arguments are built, so a handle to an object that
		/// is not a NativeAdEventListener throws InvalidCastException before any peer is created.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.nativeads.NativeAdEventListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Same pattern as the NativeAd invoker: the class is fetched as a local reference, kept as
		/// a global one and the local one deleted at once.
		/// </summary>
		public INativeAdEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate around n_OnAdClicked, built on the first GetOnAdClickedHandler call; the
		/// other cb_ fields work the same way.
		/// </summary>
		static Delegate? cb_onAdClicked;
#pragma warning disable 0169
		static Delegate GetOnAdClickedHandler ()
		{
			if (cb_onAdClicked == null)
				cb_onAdClicked = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V)n_OnAdClicked);
			return cb_onAdClicked;
		}

		/// <summary>
		/// Java calls land here; the peer is borrowed with DoNotTransfer and the call is forwarded
		/// with no arguments.
		/// </summary>
		static void n_OnAdClicked (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdClicked ();
		}
#pragma warning restore 0169

		IntPtr id_onAdClicked;
		public void OnAdClicked ()
		{
			if (id_onAdClicked == IntPtr.Zero)
				id_onAdClicked = JNIEnv.GetMethodID (class_ref, "onAdClicked", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onAdClicked);
		}

		static Delegate? cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
#pragma warning disable 0169
		static Delegate GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler ()
		{
			if (cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ == null)
				cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V)n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_);
			return cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
		}

		/// <summary>
		/// The impression data handle is borrowed as well; if Java passes null, p0 is null and is
		/// forwarded unchanged.
		/// </summary>
		static void n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Yandex.Mobile.Ads.Common.IImpressionData? p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IImpressionData> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnImpression (p0!);
		}
#pragma warning restore 0169

		IntPtr id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
		/// <summary>
		/// Sends the impression data as a single JValue; null becomes a zero handle, otherwise the
		/// object's Handle is passed.
		/// </summary>
		public unsafe void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData? p0)
		{
			if (id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ == IntPtr.Zero)
				id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ = JNIEnv.GetMethodID (class_ref, "onImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_, __args);
		}

		static Delegate? cb_onLeftApplication;
#pragma warning disable 0169
		static Delegate GetOnLeftApplicationHandler ()
		{
			if (cb_onLeftApplication == null)
				cb_onLeftApplication = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V)n_OnLeftApplication);
			return cb_onLeftApplication;
		}

		static void n_OnLeftApplication (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnLeftApplication ();
		}
#pragma warning restore 0169

		IntPtr id_onLeftApplication;
		public void OnLeftApplication ()
		{
			if (id_onLeftApplication == IntPtr.Zero)
				id_onLeftApplication = JNIEnv.GetMethodID (class_ref, "onLeftApplication", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onLeftApplication);
		}

		static Delegate? cb_onReturnedToApplication;
#pragma warning disable 0169
		static Delegate GetOnReturnedToApplicationHandler ()
		{
			if (cb_onReturnedToApplication == null)
				cb_onReturnedToApplication = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V)n_OnReturnedToApplication);
			return cb_onReturnedToApplication;
		}

		static void n_OnReturnedToApplication (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnReturnedToApplication ();
		}
#pragma warning restore 0169

		IntPtr id_onReturnedToApplication;
		public void OnReturnedToApplication ()
		{
			if (id_onReturnedToApplication == IntPtr.Zero)
				id_onReturnedToApplication = JNIEnv.GetMethodID (class_ref, "onReturnedToApplication", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onReturnedToApplication);
		}

	}

	/// <summary>
	/// The Java-visible class name here must match the one given to StartCreateInstance below.
	/// Creation is split in two: StartCreateInstance yields the local handle the base constructor
	/// takes over, and FinishCreateInstance completes it with the same no-argument signature once
	/// the managed peer is attached.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/nativeads/NativeAdEventListenerImplementor")]
	internal sealed class INativeAdEventListenerImplementor : global::Java.Lang.Object, INativeAdEventListener {

		/// <summary>
		/// Object passed as the sender of every event this implementor raises; it is stored after
		/// the Java instance is finished.
		/// </summary>
		object sender;
		public INativeAdEventListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yandex/mobile/ads/nativeads/NativeAdEventListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// Copies the handler into a local before the null check, so the value tested is the value
		/// invoked even if the field changes meanwhile. With no subscriber the callback does
		/// nothing.
		/// </summary>
		public void OnAdClicked ()
		{
			global::System.EventHandler? __h = OnAdClickedHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// Wraps the Java-provided impression data in ImpressionEventArgs before raising the event;
		/// the same local-copy check applies.
		/// </summary>
		public void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0)
		{
			global::System.EventHandler<ImpressionEventArgs>? __h = OnImpressionHandler;
			if (__h != null)
				__h (sender, new ImpressionEventArgs (p0));
		}

		public void OnLeftApplication ()
		{
			global::System.EventHandler? __h = OnLeftApplicationHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		public void OnReturnedToApplication ()
		{
			global::System.EventHandler? __h = OnReturnedToApplicationHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// True only when all four handler fields are null; with just OnAdClickedHandler set, for
		/// example, it returns false.
		/// </summary>
		internal static bool __IsEmpty (INativeAdEventListenerImplementor value)
		{
			return value.OnAdClickedHandler == null && value.OnImpressionHandler == null && value.OnLeftApplicationHandler == null && value.OnReturnedToApplicationHandler == null;
		}

		/// <summary>
		/// Public multicast delegates that subscribers combine into; each callback reads only its
		/// own field.
		/// </summary>
		public global::System.EventHandler? OnAdClickedHandler;
		public global::System.EventHandler<ImpressionEventArgs>? OnImpressionHandler;
		public global::System.EventHandler? OnLeftApplicationHandler;
		public global::System.EventHandler? OnReturnedToApplicationHandler;
	}

	/// <summary>
	/// Event data for OnImpressionHandler: P0 returns exactly the impression object given to the
	/// constructor, and nothing here changes it afterwards.
	/// </summary>
	public class ImpressionEventArgs : global::System.EventArgs {

		public ImpressionEventArgs (global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0)
		{
			this.p0 = p0;
		}

		public global::Com.Yandex.Mobile.Ads.Common.IImpressionData P0 {
			get { return p0; }
		}

		global::Com.Yandex.Mobile.Ads.Common.IImpressionData p0;
	}
}
