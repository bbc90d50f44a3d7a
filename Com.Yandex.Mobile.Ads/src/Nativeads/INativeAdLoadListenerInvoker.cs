/*
 * Lets .NET code call a Java native-ad load listener, and lets Java calls reach managed
 * implementations of the same interface. Construction validates the handle and keeps a global
 * reference to its Java class, which backs the per-instance method-ID cache and ThresholdClass
 * until Dispose deletes it. Each callback has two paths. The outgoing method resolves its method
 * ID once, packs the argument into a one-element JValue array and calls Java. The incoming static
 * n_ method is reached through a delegate that is created on first request and then reused.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdLoadListener", DoNotGenerateAcw=true)]
    internal class INativeAdLoadListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener {

        IntPtr class_ref;

        public static new global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // Handles that are not instances of the Java listener type throw InvalidCastException
            // here, naming the actual Java class, before the base constructor stores them.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.nativeads.NativeAdLoadListener"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // The global class reference is only released here. Setting it to zero makes a
            // repeated Dispose skip the delete.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public INativeAdLoadListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // The local reference from GetObjectClass is turned into a global one that stays valid
            // for the invoker's life, then the local one is freed at once.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate? cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
        #pragma warning disable 0169
        static Delegate GetOnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
        {
            // The delegate is stored statically on first request, so every later request returns
            // the same instance, whose signature matches n_OnAdFailedToLoad.
            if (cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ == null)
                cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
            return cb_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
        }

        static void n_OnAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Both handles are wrapped without taking ownership, because the references belong to
            // the incoming call. A null error handle yields a null p0, which is forwarded as is.
            global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Yandex.Mobile.Ads.Common.AdRequestError? p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnAdFailedToLoad (p0);
        }
    #pragma warning restore 0169

        IntPtr id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
        public unsafe void OnAdFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
        {
            // Zero means unresolved. The ID is looked up on the cached class reference once and
            // reused by later calls on this instance.
            if (id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ == IntPtr.Zero)
                id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ = JNIEnv.GetMethodID (class_ref, "onAdFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V");
            JValue* __args = stackalloc JValue [1];
            // A null error is passed to Java as a zero (null) reference. Otherwise the peer's
            // existing handle is used, so there is no local reference to free after the call.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_onAdFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_, __args);
        }

        static Delegate? cb_onAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_;
        #pragma warning disable 0169
        static Delegate GetOnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_Handler ()
        {
            // Lazily built and cached, like the failure delegate above.
            if (cb_onAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_ == null)
                cb_onAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_);
            return cb_onAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_;
        }

        static void n_OnAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // As in the failure path, the receiver and the ad are resolved without taking
            // ownership before OnAdLoaded runs.
            global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd? p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnAdLoaded (p0);
        }
    #pragma warning restore 0169

        IntPtr id_onAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_;
        public unsafe void OnAdLoaded (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd p0)
        {
            if (id_onAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_ == IntPtr.Zero)
                id_onAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_ = JNIEnv.GetMethodID (class_ref, "onAdLoaded", "(Lcom/yandex/mobile/ads/nativeads/NativeAd;)V");
            JValue* __args = stackalloc JValue [1];
            // As in OnAdFailedToLoad, a null ad becomes a zero handle.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_onAdLoaded_Lcom_yandex_mobile_ads_nativeads_NativeAd_, __args);
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdLoadListener", typeof (INativeAdLoadListenerInvoker));

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// This is the Java interface type from _members that Validate tests each handle against.
        /// ThresholdClass, by contrast, is the instance's own class.
        /// </summary>
        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
    }
}
