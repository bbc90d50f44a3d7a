/*
 * Lets .NET code call a Java image-loading listener, and lets Java calls reach managed
 * implementations of the same interface. The constructor checks the handle and keeps a global
 * reference to the object's Java class. That reference serves method-ID lookups and ThresholdClass
 * until Dispose deletes it. Outgoing calls resolve their JNI method ID once per instance. Incoming
 * calls go through a static delegate to n_OnFinishLoadingImages, which is built on first request.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener", DoNotGenerateAcw=true)]
    internal class INativeAdImageLoadingListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener {

        IntPtr class_ref;

        public static new global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // A handle whose Java object is not an instance of the listener type fails here with
            // InvalidCastException, before the base constructor takes it.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.nativeads.NativeAdImageLoadingListener"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // The global class reference must be freed explicitly. Zeroing it afterwards makes a
            // second Dispose skip the delete.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public INativeAdImageLoadingListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass yields a local reference. It is promoted to a global one so it
            // outlives this call, then the local one is released.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate? cb_onFinishLoadingImages;
        #pragma warning disable 0169
        static Delegate GetOnFinishLoadingImagesHandler ()
        {
            // The delegate is created once and then reused by every later request.
            if (cb_onFinishLoadingImages == null)
                cb_onFinishLoadingImages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnFinishLoadingImages);
            return cb_onFinishLoadingImages;
        }

        static void n_OnFinishLoadingImages (IntPtr jnienv, IntPtr native__this)
        {
            // Resolves the managed object behind the Java receiver without taking ownership of the
            // handle, then forwards the call.
            global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnFinishLoadingImages ();
        }
#pragma warning restore 0169

        IntPtr id_onFinishLoadingImages;
        public void OnFinishLoadingImages ()
        {
            // Zero means the method ID is not resolved yet. It is looked up on class_ref and
            // reused by later calls.
            if (id_onFinishLoadingImages == IntPtr.Zero)
                id_onFinishLoadingImages = JNIEnv.GetMethodID (class_ref, "onFinishLoadingImages", "()V");
            JNIEnv.CallVoidMethod (Handle, id_onFinishLoadingImages);
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener", typeof (INativeAdImageLoadingListenerInvoker));

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
    }
}
