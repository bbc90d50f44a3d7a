/*
 * Exposes a Java banner-size class to .NET through JNI, using one shared peer-member table,
 * _members, keyed by the Java class name. Static properties read Java static fields, FlexibleSize
 * and StickySize call Java static methods, and the public constructor builds a new Java instance.
 * Each returned JNI local reference is wrapped as a managed AdSize, and the wrapper takes
 * ownership of it. The constructor creates its Java object in two steps around SetHandle, so this
 * managed object holds the handle before the Java constructor runs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Banner {
    /// <summary>
    /// DoNotGenerateAcw=true stops a Java callable wrapper from being generated, so this type binds
    /// to the existing Java class instead of defining a new one.
    /// </summary>
    [Android.Runtime.RegisterAttribute("com/yandex/mobile/ads/banner/AdSize", DoNotGenerateAcw=true)]
    public sealed class AdSize : global::Java.Lang.Object {
        
        [global::Android.Runtime.RegisterAttribute("BANNER_240x400")]
        [global::System.Obsolete(@"deprecated")]
        public static global::Com.Yandex.Mobile.Ads.Banner.AdSize BANNER240x400 {
            get {
                // Each get does a fresh JNI static-field read. The key joins the Java field name
                // to its JNI type descriptor. TransferLocalRef hands the local reference to the
                // returned wrapper, which releases it.
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize>(_members.StaticFields.GetObjectValue("BANNER_240x400.Lcom/yandex/mobile/ads/banner/AdSize;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute("BANNER_300x250")]
        [global::System.Obsolete(@"deprecated")]
        public static global::Com.Yandex.Mobile.Ads.Banner.AdSize BANNER300x250 {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize>(_members.StaticFields.GetObjectValue("BANNER_300x250.Lcom/yandex/mobile/ads/banner/AdSize;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute("BANNER_300x300")]
        [global::System.Obsolete(@"deprecated")]
        public static global::Com.Yandex.Mobile.Ads.Banner.AdSize BANNER300x300 {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize>(_members.StaticFields.GetObjectValue("BANNER_300x300.Lcom/yandex/mobile/ads/banner/AdSize;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute("BANNER_320x100")]
        [global::System.Obsolete(@"deprecated")]
        public static global::Com.Yandex.Mobile.Ads.Banner.AdSize BANNER320x100 {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize>(_members.StaticFields.GetObjectValue("BANNER_320x100.Lcom/yandex/mobile/ads/banner/AdSize;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute("BANNER_320x50")]
        [global::System.Obsolete(@"deprecated")]
        public static global::Com.Yandex.Mobile.Ads.Banner.AdSize BANNER320x50 {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize>(_members.StaticFields.GetObjectValue("BANNER_320x50.Lcom/yandex/mobile/ads/banner/AdSize;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute("BANNER_400x240")]
        [global::System.Obsolete(@"deprecated")]
        public static global::Com.Yandex.Mobile.Ads.Banner.AdSize BANNER400x240 {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize>(_members.StaticFields.GetObjectValue("BANNER_400x240.Lcom/yandex/mobile/ads/banner/AdSize;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        [global::Android.Runtime.RegisterAttribute("BANNER_728x90")]
        [global::System.Obsolete(@"deprecated")]
        public static global::Com.Yandex.Mobile.Ads.Banner.AdSize BANNER728x90 {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize>(_members.StaticFields.GetObjectValue("BANNER_728x90.Lcom/yandex/mobile/ads/banner/AdSize;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Unlike the fixed sizes above, this field is not marked obsolete. It is read the same
        /// way.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute("FULL_SCREEN")]
        public static global::Com.Yandex.Mobile.Ads.Banner.AdSize FullScreen {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize>(_members.StaticFields.GetObjectValue("FULL_SCREEN.Lcom/yandex/mobile/ads/banner/AdSize;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Returns the JNI handle of the bound Java class. ThresholdClass returns the same value.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }
        /// <summary>
        /// Reports the Java class bound to this type, taken from the same _members table as every
        /// other member.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when a Java reference already exists and needs a managed wrapper. transfer says
        /// whether this wrapper takes ownership of that handle.
        /// </summary>
        internal AdSize (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        [global::Android.Runtime.RegisterAttribute (".ctor", "(II)V", "")]
        [global::System.Obsolete(@"deprecated")]
        unsafe public AdSize (int width, int height) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base call passes IntPtr.Zero, so a non-zero handle here means a Java object is
            // already attached to this instance. Returning skips creating a second one.
            if (Handle != IntPtr.Zero)
                return;

            // The argument order must match the "(II)V" descriptor: two ints and a void return.
            // For new AdSize(320, 50), slot 0 holds 320 and slot 1 holds 50.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (width);
            __args [1] = new JniArgumentValue (height);
            // Allocates the Java object for this runtime type and returns a local reference. The
            // Java constructor has not run yet.
            var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", this.GetType (), __args);
            // The handle is set before FinishCreateInstance, so the Java constructor runs with
            // this managed instance already bound to the new object.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Runs the Java constructor with the same argument buffer used to allocate the object.
            _members.InstanceMethods.FinishCreateInstance ("(II)V", this, __args);
        }

        [global::Android.Runtime.RegisterAttribute ("flexibleSize", "(II)Lcom/yandex/mobile/ads/banner/AdSize;", "")]
        unsafe public static global::Com.Yandex.Mobile.Ads.Banner.AdSize FlexibleSize (int width, int height)
        {
            // The key is the Java method name plus its JNI descriptor: two ints in, an AdSize
            // reference out.
            const string __id = "flexibleSize.(II)Lcom/yandex/mobile/ads/banner/AdSize;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (width);
            __args [1] = new JniArgumentValue (height);
            // The call goes through the static-method table, so no instance or handle is involved.
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        [global::Android.Runtime.RegisterAttribute ("stickySize", "(I)Lcom/yandex/mobile/ads/banner/AdSize;", "")]
        unsafe public static global::Com.Yandex.Mobile.Ads.Banner.AdSize StickySize (int width)
        {
            // The descriptor takes a single int width and returns an AdSize.
            const string __id = "stickySize.(I)Lcom/yandex/mobile/ads/banner/AdSize;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (width);
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            // Wraps the returned local reference the same way FlexibleSize does.
            return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Built once for the type and shared by every field read, method call and constructor
        /// above. The class name string must match the Java class exactly, or every JNI lookup
        /// through this table fails.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/banner/AdSize", typeof (AdSize));

    }
}
