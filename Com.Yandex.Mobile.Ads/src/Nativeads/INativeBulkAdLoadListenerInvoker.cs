/*
 * Lets .NET code call a Java bulk native-ad load listener, and routes Java calls back into managed
 * implementations. Construction validates the handle and pins its Java class with a global
 * reference, used for method-ID lookups and ThresholdClass until Dispose. The failure callback
 * passes a single object handle. The success callback converts a Java List to a .NET IList and
 * back, and frees the temporary local reference it creates. Incoming calls arrive through static
 * delegates built on first request.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListener", DoNotGenerateAcw=true)]
    internal class INativeBulkAdLoadListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener {

        IntPtr class_ref;

        public static new global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // A handle whose Java object does not implement the listener type fails here with
            // InvalidCastException, before the base constructor keeps it.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.nativeads.NativeBulkAdLoadListener"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // Releases the global class reference taken in the constructor. Zeroing it makes a
            // later Dispose call skip the delete.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public INativeBulkAdLoadListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // The class reference from GetObjectClass is local. It becomes global so it outlives
            // this call, and the local one is deleted.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate? cb_onAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
        #pragma warning disable 0169
        static Delegate GetOnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_Handler ()
        {
            // The delegate is created once and then returned from the static field on every later
            // request.
            if (cb_onAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ == null)
                cb_onAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_);
            return cb_onAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
        }

        static void n_OnAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The receiver and error handles are wrapped without taking ownership. A null error
            // handle gives a null p0, which is forwarded unchanged.
            global::Com.Yandex.Mobile.Ads.Common.AdRequestError? p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequestError> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnAdsFailedToLoad (p0);
        }
    #pragma warning restore 0169

        IntPtr id_onAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_;
        public unsafe void OnAdsFailedToLoad (global::Com.Yandex.Mobile.Ads.Common.AdRequestError p0)
        {
            // The method ID is resolved on first use and kept for later calls on this instance.
            if (id_onAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ == IntPtr.Zero)
                id_onAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_ = JNIEnv.GetMethodID (class_ref, "onAdsFailedToLoad", "(Lcom/yandex/mobile/ads/common/AdRequestError;)V");
            JValue* __args = stackalloc JValue [1];
            // A null error travels to Java as a zero handle. Otherwise the peer's own handle is
            // used, so nothing needs deleting afterwards.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_onAdsFailedToLoad_Lcom_yandex_mobile_ads_common_AdRequestError_, __args);
        }

        static Delegate? cb_onAdsLoaded_Ljava_util_List_;
        #pragma warning disable 0169
        static Delegate GetOnAdsLoaded_Ljava_util_List_Handler ()
        {
            // Lazily created and cached in the same way as the failure delegate.
            if (cb_onAdsLoaded_Ljava_util_List_ == null)
                cb_onAdsLoaded_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAdsLoaded_Ljava_util_List_);
            return cb_onAdsLoaded_Ljava_util_List_;
        }

        static void n_OnAdsLoaded_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The Java list is wrapped as a JavaList view without taking ownership of its handle.
            // The result may be null, as its declared type allows, and is passed on as is.
            global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd>? p0 = global::Android.Runtime.JavaList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd?>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnAdsLoaded (p0);
        }
    #pragma warning restore 0169

        IntPtr id_onAdsLoaded_Ljava_util_List_;
        public unsafe void OnAdsLoaded (global::System.Collections.Generic.IList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd>? p0)
        {
            if (id_onAdsLoaded_Ljava_util_List_ == IntPtr.Zero)
                id_onAdsLoaded_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "onAdsLoaded", "(Ljava/util/List;)V");
            // ToLocalJniHandle produces a new local reference owned by this method. It is deleted
            // once CallVoidMethod returns, so repeated calls do not pile up local references.
            IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd?>.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (Handle, id_onAdsLoaded_Ljava_util_List_, __args);
            JNIEnv.DeleteLocalRef (native_p0);
        }

        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeBulkAdLoadListener", typeof (INativeBulkAdLoadListenerInvoker));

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
        /// This is the handle of the Java interface type named in _members, which Validate checks
        /// each instance against.
        /// </summary>
        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
    }
}
