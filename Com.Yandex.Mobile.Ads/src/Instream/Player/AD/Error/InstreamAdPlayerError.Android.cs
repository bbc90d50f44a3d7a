/*
 * Wraps a Java error type for instream ad playback that pairs a reason constant with an optional
 * underlying Throwable, and nests the Java enum of those reasons. Managed code can construct an
 * error and read its reason and cause through virtual JNI calls; a managed subclass can override
 * those members, and Java then calls back into managed code through the cached delegates and the
 * n_ entry points. The nested Reason class exposes each Java enum constant as a static property
 * that reads the Java static field on every access, and adds the enum's valueOf and values
 * lookups. Each class keeps its own static members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream.Player.AD.Error
{
    [global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError", DoNotGenerateAcw=true)]
    public class InstreamAdPlayerError : global::Java.Lang.Object
    {
        /// <summary>
        /// Members table for the outer error class only; the nested Reason class has its own, bound
        /// to its own Java class name.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError", typeof (InstreamAdPlayerError));

        /// <summary>
        /// Handle of the Java class, for code in this assembly that needs the class reference
        /// rather than an instance.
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
        /// Lets the runtime wrap a Java error object that already exists, such as one handed to
        /// managed code from Java.
        /// </summary>
        protected InstreamAdPlayerError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        [global::Android.Runtime.Register (".ctor", "(Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;Ljava/lang/Throwable;)V", "")]
        public unsafe InstreamAdPlayerError (global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason reason, global::Java.Lang.Throwable underlyingError) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means Java created this object and the runtime already bound it, so
            // construction stops before a second Java instance is made.
            if (Handle != IntPtr.Zero)
                return;

            try {
                var __args = stackalloc JniArgumentValue [2];
                // A null reason or cause is passed to Java as a null reference; whether the Java
                // constructor accepts that is up to Java.
                __args [0] = new JniArgumentValue ((reason == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reason).Handle);
                __args [1] = new JniArgumentValue ((underlyingError == null) ? IntPtr.Zero : ((global::Java.Lang.Object) underlyingError).Handle);
                // Using the runtime type lets a managed subclass be created as its own Java peer
                // class; SetHandle adopts the returned local reference, and FinishCreateInstance
                // then completes construction with the same two arguments.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;Ljava/lang/Throwable;)V", this.GetType (), __args);
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;Ljava/lang/Throwable;)V", this, __args);
            } finally {
                // Keeping both wrappers reachable until the calls return stops a collection from
                // releasing the handles copied into the argument array.
                global::System.GC.KeepAlive (reason);
                global::System.GC.KeepAlive (underlyingError);
            }
        }

        /// <summary>
        /// Delegate cached after the first request, so every Java-to-managed registration of
        /// getUnderlyingError shares one wrapper.
        /// </summary>
        static Delegate cb_getUnderlyingError;
#pragma warning disable 0169
        /// <summary>
        /// The Register attribute on UnderlyingError names this method as its connector; it is
        /// resolved when a managed subclass has its Java methods registered.
        /// </summary>
        static Delegate GetGetUnderlyingErrorHandler ()
        {
            if (cb_getUnderlyingError == null)
                cb_getUnderlyingError = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUnderlyingError);
            return cb_getUnderlyingError;
        }

        /// <summary>
        /// Entry point for Java calls to getUnderlyingError on a managed subclass; the wrapper for
        /// the Java this is looked up without taking ownership of that reference.
        /// </summary>
        static IntPtr n_GetUnderlyingError (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reading the virtual property runs any managed override; the result goes back to Java
            // as a new local reference, or a zero handle when the cause is null.
            return JNIEnv.ToLocalJniHandle (__this.UnderlyingError);
        }
#pragma warning restore 0169

        /// <summary>
        /// The cause passed to the constructor, or null when there is none.
        /// </summary>
        public virtual unsafe global::Java.Lang.Throwable UnderlyingError {
            [global::Android.Runtime.Register ("getUnderlyingError", "()Ljava/lang/Throwable;", "GetGetUnderlyingErrorHandler")]
            get {
                const string __id = "getUnderlyingError.()Ljava/lang/Throwable;";
                // Virtual dispatch on the Java side, so a Java subclass's override of
                // getUnderlyingError is honoured.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // TransferLocalRef makes the wrapper own the returned local reference and release
                // it; a null Java result yields null.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached once, like the delegate above, for the getReason callback.
        /// </summary>
        static Delegate cb_getReason;
#pragma warning disable 0169
        static Delegate GetGetReasonHandler ()
        {
            if (cb_getReason == null)
                cb_getReason = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetReason);
            return cb_getReason;
        }

        /// <summary>
        /// Java-side calls to getReason on a managed subclass arrive here and are forwarded to the
        /// managed GetReason.
        /// </summary>
        static IntPtr n_GetReason (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calling the virtual method runs any managed override, and the enum constant is
            // handed to Java as a fresh local reference.
            return JNIEnv.ToLocalJniHandle (__this.GetReason ());
        }
#pragma warning restore 0169

        /// <summary>
        /// Returns the reason constant this error was built with, read through a virtual Java call.
        /// </summary>
        [global::Android.Runtime.Register ("getReason", "()Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;", "GetGetReasonHandler")]
        public virtual unsafe global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason GetReason ()
        {
            const string __id = "getReason.()Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
            // The id is the Java method name joined to its JNI signature; it must match the Java
            // method exactly or the lookup fails with a Java error when called.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // The wrapper adopts the local reference; a null reason from Java becomes null here.
            return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Sealed and with an internal constructor, so managed code can only obtain the constants
        /// Java defines; it cannot add or subclass reasons.
        /// </summary>
        [global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason", DoNotGenerateAcw=true)]
        public sealed class Reason : global::Java.Lang.Enum
        {
            /// <summary>
            /// Bound to the nested Java class name, which uses the $ separator that JNI expects for
            /// inner classes.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason", typeof (Reason));

            /// <summary>
            /// Each getter below reads its Java static field through JNI on every access, wrapping
            /// the Java enum object it finds there; compare results with Equals rather than
            /// assuming the same managed instance comes back each time.
            /// </summary>
            [global::Android.Runtime.Register ("AUDIO_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason AudioError {
                get {
                    // The id is the Java field name, a dot and the field's JNI type; it alone
                    // chooses the Java field, and the property name may differ from it.
                    const string __id = "AUDIO_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    // GetObjectValue returns a local reference that GetObject takes over and
                    // releases; no managed copy of the constant is stored.
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// Same lookup as above, keyed by its own field name; a name that does not exist on the
            /// Java enum fails only when the property is read.
            /// </summary>
            [global::Android.Runtime.Register ("BEHIND_LIVE_WINDOW_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason BehindLiveWindowError {
                get {
                    const string __id = "BEHIND_LIVE_WINDOW_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("CACHE_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason CacheError {
                get {
                    const string __id = "CACHE_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("CONTENT_PARSER_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason ContentParserError {
                get {
                    const string __id = "CONTENT_PARSER_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// The three decoder reasons share this pattern; only the field name in the id differs.
            /// </summary>
            [global::Android.Runtime.Register ("DECODER_INITIALIZATION_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason DecoderInitializationError {
                get {
                    const string __id = "DECODER_INITIALIZATION_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("DECODER_QUERY_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason DecoderQueryError {
                get {
                    const string __id = "DECODER_QUERY_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("DECODER_UNKNOWN_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason DecoderUnknownError {
                get {
                    const string __id = "DECODER_UNKNOWN_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// The DRM reasons follow, read the same way through their own static fields.
            /// </summary>
            [global::Android.Runtime.Register ("DRM_KEYS_EXPIRED")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason DrmKeysExpired {
                get {
                    const string __id = "DRM_KEYS_EXPIRED.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("DRM_MEDIA_RESOURCE_BUSY")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason DrmMediaResourceBusy {
                get {
                    const string __id = "DRM_MEDIA_RESOURCE_BUSY.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("DRM_SESSION_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason DrmSessionError {
                get {
                    const string __id = "DRM_SESSION_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// The HTTP reasons below differ only in their Java field names; each read makes a
            /// fresh JNI field access.
            /// </summary>
            [global::Android.Runtime.Register ("HTTP_CLEARTEXT_NOT_PERMITTED")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason HttpCleartextNotPermitted {
                get {
                    const string __id = "HTTP_CLEARTEXT_NOT_PERMITTED.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("HTTP_CODE_FORBIDDEN")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason HttpCodeForbidden {
                get {
                    const string __id = "HTTP_CODE_FORBIDDEN.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("HTTP_CODE_NOT_FOUND")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason HttpCodeNotFound {
                get {
                    const string __id = "HTTP_CODE_NOT_FOUND.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("HTTP_CODE_UNAUTHORIZED")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason HttpCodeUnauthorized {
                get {
                    const string __id = "HTTP_CODE_UNAUTHORIZED.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("HTTP_CODE_UNKNOWN")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason HttpCodeUnknown {
                get {
                    const string __id = "HTTP_CODE_UNKNOWN.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// Read the same way; the Java field name in the id is what ties this property to its
            /// constant.
            /// </summary>
            [global::Android.Runtime.Register ("ILLEGAL_SEEK_POSITION")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason IllegalSeekPosition {
                get {
                    const string __id = "ILLEGAL_SEEK_POSITION.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("LOADER_UNEXPECTED_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason LoaderUnexpectedError {
                get {
                    const string __id = "LOADER_UNEXPECTED_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("NETWORK_UNAVAILABLE")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason NetworkUnavailable {
                get {
                    const string __id = "NETWORK_UNAVAILABLE.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// The renderer reasons below each read one Java static field of the same enum type.
            /// </summary>
            [global::Android.Runtime.Register ("RENDERER_FAILED_DEQUEUE_INPUT_BUFFER")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason RendererFailedDequeueInputBuffer {
                get {
                    const string __id = "RENDERER_FAILED_DEQUEUE_INPUT_BUFFER.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("RENDERER_FAILED_DEQUEUE_OUTPUT_BUFFER")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason RendererFailedDequeueOutputBuffer {
                get {
                    const string __id = "RENDERER_FAILED_DEQUEUE_OUTPUT_BUFFER.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("RENDERER_FAILED_QUEUE_SECURE_INPUT_BUFFER")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason RendererFailedQueueSecureInputBuffer {
                get {
                    const string __id = "RENDERER_FAILED_QUEUE_SECURE_INPUT_BUFFER.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("RENDERER_FAILED_RELEASE_OUTPUT_BUFFER")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason RendererFailedReleaseOutputBuffer {
                get {
                    const string __id = "RENDERER_FAILED_RELEASE_OUTPUT_BUFFER.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("RENDERER_FAILED_SET_SURFACE")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason RendererFailedSetSurface {
                get {
                    const string __id = "RENDERER_FAILED_SET_SURFACE.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("RENDERER_FAILED_STOP")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason RendererFailedStop {
                get {
                    const string __id = "RENDERER_FAILED_STOP.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("RENDERER_MEDIA_CODEC_UNKNOWN")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason RendererMediaCodecUnknown {
                get {
                    const string __id = "RENDERER_MEDIA_CODEC_UNKNOWN.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// Same field read as the others; the value is whatever Java object the enum field
            /// holds at the time of access.
            /// </summary>
            [global::Android.Runtime.Register ("SSL_HANDSHAKE_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason SslHandshakeError {
                get {
                    const string __id = "SSL_HANDSHAKE_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("SUBTITLE_ERROR")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason SubtitleError {
                get {
                    const string __id = "SUBTITLE_ERROR.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            [global::Android.Runtime.Register ("TIMEOUT")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason Timeout {
                get {
                    const string __id = "TIMEOUT.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// Read like every other constant; nothing on the managed side substitutes this value
            /// when another lookup fails.
            /// </summary>
            [global::Android.Runtime.Register ("UNKNOWN")]
            public static global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason Unknown {
                get {
                    const string __id = "UNKNOWN.Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                    var __ret = GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
            }

            /// <summary>
            /// Java class handle for the nested enum, separate from the outer class handle.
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

            /// <summary>
            /// Reports the enum's Java class to the base type, which compares it with the object's
            /// runtime type when choosing how to dispatch.
            /// </summary>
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
            /// Used by the runtime to wrap enum objects returned from Java; internal so only this
            /// assembly creates wrappers.
            /// </summary>
            internal Reason (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Maps a constant's Java name, such as the text in a Register attribute above, to the
            /// enum value by calling Java's valueOf.
            /// </summary>
            [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;", "")]
            public static unsafe global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason ValueOf (string name)
            {
                // The managed string becomes a Java string local reference, which the finally
                // block deletes whether or not valueOf succeeds.
                IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
                try {
                    var __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_name);
                    // A name that matches no constant makes Java's valueOf throw, and that error
                    // surfaces here as an exception rather than a null result.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;", __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
                }
            }

            /// <summary>
            /// Returns every constant of the Java enum, in the order Java's values method yields
            /// them.
            /// </summary>
            [global::Android.Runtime.Register ("values", "()[Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;", "")]
            public static unsafe global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason[] Values ()
            {
                const string __id = "values.()[Lcom/yandex/mobile/ads/instream/player/ad/error/InstreamAdPlayerError$Reason;";
                // A static call with no arguments, so null is passed in place of an argument
                // array.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // The Java array is converted into a managed array of Reason wrappers, and the
                // local reference to it is taken over and released.
                return (global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Yandex.Mobile.Ads.Instream.Player.AD.Error.InstreamAdPlayerError.Reason));
            }
        }
    }

}
