/*
 * Wraps an existing Java object that implements BannerAdEventListener so .NET code can call it
 * through JNI, and also carries the static entry points Java uses to call into .NET. Calls out
 * from .NET work as follows: each public method looks up its Java method ID on first use, keeps it
 * per instance, and calls it on Handle. Calls in from Java work as follows: a lazily created
 * static delegate wraps an n_* method, which finds the managed IBannerAdEventListener for the Java
 * "this" and runs the matching method. The constructor checks the handle's type and keeps a global
 * reference to its class, which Dispose releases.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Banner {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.banner']/interface[@name='BannerAdEventListener']"
	[Register ("com/yandex/mobile/ads/banner/BannerAdEventListener", DoNotGenerateAcw=true)]
	internal class IBannerAdEventListenerInvoker : global::Java.Lang.Object, IBannerAdEventListener {
		/// <summary>
		/// java_class_ref is the class of the interface and is used only by Validate. class_ref, by
		/// contrast, is the concrete class of each wrapped instance.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/banner/BannerAdEventListener", typeof (IBannerAdEventListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Returns the concrete class of this instance rather than the interface class,
			// matching the class used for the method ID lookups below.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new IBannerAdEventListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IBannerAdEventListener> (handle, transfer);
		}

		/// <summary>
		/// Validate runs inside the base constructor's argument list, so a handle whose object does
		/// not implement the interface throws InvalidCastException, naming its real Java class,
		/// before any wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                                               JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.banner.BannerAdEventListener"));
			return handle;
		}

		/// <summary>
		/// The global class reference is deleted once and then set to zero, so a second Dispose
		/// skips the delete before the base Dispose runs.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass returns a local reference that is valid only in the current JNI frame. It
		/// is therefore promoted to a global reference and the local one is deleted. That class_ref
		/// is the lookup class for every GetMethodID call below.
		/// </summary>
		public IBannerAdEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

#pragma warning disable 0169
		static Delegate? cb_onAdClicked;
		/// <summary>
		/// The delegate is static and built only on the first request; later requests return the
		/// same instance.
		/// </summary>
		static Delegate GetOnAdClickedHandler ()
		{
			if (cb_onAdClicked == null)
				cb_onAdClicked = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdClicked);
			return cb_onAdClicked;
		}

		/// <summary>
		/// The Java "this" is resolved with DoNotTransfer, so the caller keeps ownership of the JNI
		/// reference. The managed target may be an implementor or an invoker, depending on what the
		/// handle maps to.
		/// </summary>
		static void n_OnAdClicked (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdClicked ();
		}
#pragma warning restore 0169

		IntPtr id_onAdClicked;
		/// <summary>
		/// The ID for "onAdClicked" with signature "()V" (no arguments, void) is fetched on the
		/// first call and reused afterwards by this instance.
		/// </summary>
		public void OnAdClicked ()
		{
			if (id_onAdClicked == IntPtr.Zero)
				id_onAdClicked = JNIEnv.GetMethodID (class_ref, "onAdClicked", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onAdClicked);
		}

#pragma warning disable 0169
		static Delegate? cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
		static Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
		{
			if (cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ == null)
				cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
			return cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
		}

		/// <summary>
		/// Both the listener and the AdRequestError argument are wrapped with DoNotTransfer,
		/// leaving the caller's local references untouched.
		/// </summary>
		static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdFailedToLoad (p0);
		}
#pragma warning restore 0169

		IntPtr id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
		/// <summary>
		/// A single JValue slot is allocated on the stack for the argument. A null p0 is sent as a
		/// null Java reference (IntPtr.Zero) rather than throwing.
		/// </summary>
		public unsafe void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
		{
			if (id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ == IntPtr.Zero)
				id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ = JNIEnv.GetMethodID (class_ref, "onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_, __args);
		}

#pragma warning disable 0169
		static Delegate? cb_onAdLoaded;
		static Delegate GetOnAdLoadedHandler ()
		{
			if (cb_onAdLoaded == null)
				cb_onAdLoaded = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnAdLoaded);
			return cb_onAdLoaded;
		}

		/// <summary>
		/// Follows the same route as n_OnAdClicked: resolve the managed listener for native__this,
		/// then call its OnAdLoaded.
		/// </summary>
		static void n_OnAdLoaded (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAdLoaded ();
		}
#pragma warning restore 0169

		IntPtr id_onAdLoaded;
		public void OnAdLoaded ()
		{
			if (id_onAdLoaded == IntPtr.Zero)
				id_onAdLoaded = JNIEnv.GetMethodID (class_ref, "onAdLoaded", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onAdLoaded);
		}

#pragma warning disable 0169
		static Delegate? cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
		static Delegate GetOnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_Handler ()
		{
			if (cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ == null)
				cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_);
			return cb_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
		}

		/// <summary>
		/// Resolves the ImpressionData argument the same way as the AdRequestError argument in
		/// n_OnAdFailedToLoad, then passes it on.
		/// </summary>
		static void n_OnImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.IImpressionData> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnImpression (p0);
		}
#pragma warning restore 0169

		IntPtr id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_;
		/// <summary>
		/// Follows the same steps as OnAdFailedToLoad, but the method signature takes a
		/// com.yandex.mobile.ads.common.ImpressionData.
		/// </summary>
		public unsafe void OnImpression (global::Com.Yandex.Mobile.Ads.Common.IImpressionData? p0)
		{
			if (id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ == IntPtr.Zero)
				id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_ = JNIEnv.GetMethodID (class_ref, "onImpression", "(Lcom/yandex/mobile/ads/common/ImpressionData;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_onImpression_Lcom_yandex_mobile_ads_common_ImpressionData_, __args);
		}

#pragma warning disable 0169
		static Delegate? cb_onLeftApplication;
		static Delegate GetOnLeftApplicationHandler ()
		{
			if (cb_onLeftApplication == null)
				cb_onLeftApplication = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnLeftApplication);
			return cb_onLeftApplication;
		}

		static void n_OnLeftApplication (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnLeftApplication ();
		}
#pragma warning restore 0169

		IntPtr id_onLeftApplication;
		/// <summary>
		/// Uses the cached-ID pattern of OnAdClicked with the no-argument "onLeftApplication"
		/// method.
		/// </summary>
		public void OnLeftApplication ()
		{
			if (id_onLeftApplication == IntPtr.Zero)
				id_onLeftApplication = JNIEnv.GetMethodID (class_ref, "onLeftApplication", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onLeftApplication);
		}

#pragma warning disable 0169
		static Delegate? cb_onReturnedToApplication;
		static Delegate GetOnReturnedToApplicationHandler ()
		{
			if (cb_onReturnedToApplication == null)
				cb_onReturnedToApplication = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnReturnedToApplication);
			return cb_onReturnedToApplication;
		}

		static void n_OnReturnedToApplication (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnReturnedToApplication ();
		}
#pragma warning restore 0169

		IntPtr id_onReturnedToApplication;
		/// <summary>
		/// Uses the same pattern with "onReturnedToApplication".
		/// </summary>
		public void OnReturnedToApplication ()
		{
			if (id_onReturnedToApplication == IntPtr.Zero)
				id_onReturnedToApplication = JNIEnv.GetMethodID (class_ref, "onReturnedToApplication", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onReturnedToApplication);
		}

	}
}
