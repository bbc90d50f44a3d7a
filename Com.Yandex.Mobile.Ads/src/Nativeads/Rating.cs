/*
 * Exposes a Java rating object as a .NET IRating whose float Rating property reads and writes
 * through the Java getter and setter. The constructor validates the handle and holds a global
 * reference to its class until Dispose. That reference is used to resolve the getter and setter
 * method IDs lazily. Calls from Java reach a managed implementation through two static delegates,
 * created on first request, that forward to the managed Rating getter and setter.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='Rating']"
    [Register ("com/yandex/mobile/ads/nativeads/Rating", DoNotGenerateAcw=true)]
    internal class IRatingInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.IRating {
        private IntPtr class_ref;

        public static new global::Com.Yandex.Mobile.Ads.Nativeads.IRating? GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.IRating> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // Non-rating handles fail with InvalidCastException before the base constructor stores
            // them.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.nativeads.Rating"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // Frees the global class reference. Zeroing it makes a repeated Dispose harmless.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IRatingInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // The local class reference is promoted to a global one and then freed, so class_ref
            // stays valid for later lookups.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate? cb_getRating;
#pragma warning disable 0169
        static Delegate GetGetRatingHandler ()
        {
            if (cb_getRating == null)
                cb_getRating = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetRating);
            return cb_getRating;
        }

        static float n_GetRating (IntPtr jnienv, IntPtr native__this)
        {
            // Java's getRating is answered by the managed peer's Rating getter. The float goes
            // back directly, with no handle conversion.
            return global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Nativeads.IRating> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Rating;
        }
#pragma warning restore 0169

        static Delegate? cb_setRating_F;
#pragma warning disable 0169
        static Delegate GetSetRating_FHandler ()
        {
            if (cb_setRating_F == null)
                cb_setRating_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetRating_F);
            return cb_setRating_F;
        }

        static void n_SetRating_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            // The setter counterpart: the float from Java is assigned to the managed peer's
            // Rating.
            global::Java.Lang.Object.GetObject<Com.Yandex.Mobile.Ads.Nativeads.IRating> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Rating = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The getter and setter each cache their own ID, resolved the first time that accessor
        /// runs on this instance.
        /// </summary>
        IntPtr id_getRating;
        IntPtr id_setRating_F;
        public unsafe float Rating {
            get {
                if (id_getRating == IntPtr.Zero)
                    id_getRating = JNIEnv.GetMethodID (class_ref, "getRating", "()F");
                return JNIEnv.CallFloatMethod (Handle, id_getRating);
            }
            set {
                if (id_setRating_F == IntPtr.Zero)
                    id_setRating_F = JNIEnv.GetMethodID (class_ref, "setRating", "(F)V");
                JValue* __args = stackalloc JValue [1];
                // The value goes in a single JValue, matching the setter's signature of one float
                // and a void return.
                __args [0] = new JValue (value);
                JNIEnv.CallVoidMethod (Handle, id_setRating_F, __args);
            }
        }

        private static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/Rating", typeof (IRatingInvoker));
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        private static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
    }
}
