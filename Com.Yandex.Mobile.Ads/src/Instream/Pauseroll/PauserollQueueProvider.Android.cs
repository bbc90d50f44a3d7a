/*
 * Wraps a Java queue-provider class for pause-time ads so managed code can construct it from an
 * Android Context and an instream ad. All members go through one static JNI members table bound to
 * the Java class name. The constructor adopts a Java instance if one is already bound, and
 * otherwise creates a new one and takes over its reference. The overridden properties give the
 * Java.Lang.Object base the Java class and managed type it needs when dispatching calls.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Pauseroll
{
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/pauseroll/PauserollQueueProvider", DoNotGenerateAcw=true)]
    public class PauserollQueueProvider : global::Java.Lang.Object
    {
        /// <summary>
        /// Shared by every instance of this class; it looks up the Java class and keeps the
        /// constructor IDs that the calls below request by signature string.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/pauseroll/PauserollQueueProvider", typeof (PauserollQueueProvider));

        /// <summary>
        /// JNI handle of the Java class itself, available inside this assembly where a class
        /// reference rather than an object is needed.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Called by the runtime when an existing Java object needs a managed wrapper; transfer
        /// decides whether the given reference is taken over or copied.
        /// </summary>
        protected PauserollQueueProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        [global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Lcom/yandex/mobile/ads/instream/InstreamAd;)V", "")]
        public unsafe PauserollQueueProvider (global::Android.Content.Context context, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAd instreamAd) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // When Java itself created this object, the runtime binds the handle before this
            // constructor runs; returning here keeps a second Java instance from being created.
            if (Handle != IntPtr.Zero)
                return;

            try {
                var __args = stackalloc JniArgumentValue [2];
                // Null arguments reach Java as null references, with no check on the managed side.
                __args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                __args [1] = new JniArgumentValue ((instreamAd == null) ? IntPtr.Zero : ((global::Java.Lang.Object) instreamAd).Handle);
                // The runtime type is passed so that a managed subclass is created as its own Java
                // peer class; SetHandle adopts the new local reference, then FinishCreateInstance
                // finishes construction with the same arguments.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/yandex/mobile/ads/instream/InstreamAd;)V", this.GetType (), __args);
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/yandex/mobile/ads/instream/InstreamAd;)V", this, __args);
            } finally {
                // Both wrappers are kept reachable until the JNI calls have returned, so their
                // handles stay valid while Java is using them.
                global::System.GC.KeepAlive (context);
                global::System.GC.KeepAlive (instreamAd);
            }
        }
    }
}
