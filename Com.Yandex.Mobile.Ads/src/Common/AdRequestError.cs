/*
 * Wraps a Java ad-request error that carries an integer code and a text description. The public
 * constructor creates the Java object from both values, and Description and GetCode read them back
 * through JNI on every access. The nested Code class holds the integer codes as compile-time
 * constants from 0 to 5, so code that compares GetCode() with them makes no extra JNI call. Each
 * type keeps its own static member table bound to its Java class name, and every call resolves its
 * method ID through that table.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']"
    [global::Android.Runtime.Register("com/yandex/mobile/ads/common/AdRequestError", DoNotGenerateAcw = true)]
    public sealed partial class AdRequestError : global::Java.Lang.Object
    {

        /// <summary>
        /// JNI class handle, resolved from the AdRequestError class name held by _members.
        /// </summary>
        internal new static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Per-class lookup table returned to the binding runtime. Description, GetCode and the
        /// public constructor all go through it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2092:'DynamicallyAccessedMemberTypes.All' in type argument does not match corresponding constructor", Justification = "Members preserved due to type preservation rules")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Like the other wrappers here, ThresholdClass and ThresholdType both point at
        /// AdRequestError itself.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2092:'DynamicallyAccessedMemberTypes.All' in type argument does not match corresponding constructor", Justification = "Members preserved due to type preservation rules")]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2113:Method 'get_ThresholdType' is annotated with 'DynamicallyAccessedMembersAttribute', its overriding method 'Type AdRequestError.get_ThresholdType()' is not.", Justification = "We error (warning->error) on missing trimmer annotations.")]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java error reference, such as one returned from Java, without calling
        /// the Java constructor.
        /// </summary>
        internal AdRequestError(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/constructor[@name='AdRequestError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register(".ctor", "(ILjava/lang/String;)V", "")]
        public unsafe AdRequestError(int code, string description) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when the peer already has a Java object, which happens when the
            // runtime activates this wrapper for an existing Java instance.
            if (Handle != IntPtr.Zero)
                return;

            // (ILjava/lang/String;)V: an int followed by a String, returning void. The order of
            // the values in __args must match this signature.
            const string __id = "(ILjava/lang/String;)V";
            // The description is copied into a Java string before the try block, so the finally
            // block can delete it. A null description is sent as a Java null.
            IntPtr native_description = JNIEnv.NewString(description);
            try
            {
                // Two slots: code goes in directly as a JNI int, and description goes in as the
                // string's handle. For example, new AdRequestError(AdRequestError.Code.NoFill, "no
                // ads") puts 4 in slot 0.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(code);
                __args[1] = new JniArgumentValue(native_description);
                // Both creation phases get the same key and the same __args, so the Java
                // constructor sees the values placed above.
                var __rm = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), __args);
                // SetHandle adopts the new object's local reference, binding this wrapper to it
                // before FinishCreateInstance runs.
                SetHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                // Deletes only the temporary description string. The reference to the new error
                // object now belongs to this wrapper through SetHandle.
                JNIEnv.DeleteLocalRef(native_description);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/method[@name='getDescription' and count(parameter)=0]"
        public unsafe string Description
        {
            [global::Android.Runtime.Register("getDescription", "()Ljava/lang/String;", "")]
            get
            {
                const string __id = "getDescription.()Ljava/lang/String;";
                try
                {
                    // Reads the description from Java on each access, with no .NET-side cache.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // GetString copies the text and frees the local reference; a null Java string
                    // comes back as null.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/method[@name='getCode' and count(parameter)=0]"
        [global::Android.Runtime.Register("getCode", "()I", "")]
        public unsafe int GetCode()
        {
            // ()I: no arguments and an int result.
            const string __id = "getCode.()I";
            try
            {
                // An Int32 result is a primitive, so there is no local reference to convert or
                // delete, and the value is returned unchanged. It can be compared directly with
                // the Code constants.
                var __rm = _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
                return __rm;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Static table bound to the outer Java class. The nested Code class keeps a separate table
        /// of its own.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/common/AdRequestError", typeof(AdRequestError));

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/class[@name='Code']"
        [global::Android.Runtime.Register("com/yandex/mobile/ads/common/AdRequestError$Code", DoNotGenerateAcw = true)]
        public sealed partial class Code : global::Java.Lang.Object
        {
            // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/class[@name='Code']/field[@name='INTERNAL_ERROR']"
            [Register("INTERNAL_ERROR")]
            public const int InternalError = (int)1;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/class[@name='Code']/field[@name='INVALID_REQUEST']"
            [Register("INVALID_REQUEST")]
            public const int InvalidRequest = (int)2;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/class[@name='Code']/field[@name='NETWORK_ERROR']"
            [Register("NETWORK_ERROR")]
            public const int NetworkError = (int)3;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/class[@name='Code']/field[@name='NO_FILL']"
            [Register("NO_FILL")]
            public const int NoFill = (int)4;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/class[@name='Code']/field[@name='SYSTEM_ERROR']"
            [Register("SYSTEM_ERROR")]
            public const int SystemError = (int)5;

            // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/class[@name='Code']/field[@name='UNKNOWN_ERROR']"
            [Register("UNKNOWN_ERROR")]
            public const int UnknownError = (int)0;

            /// <summary>
            /// Code is also bound to a Java class, but its integer constants are C# const values.
            /// They are compiled into calling code, so reading them needs no JNI call and no Code
            /// instance. UnknownError is 0, and the others run from InternalError at 1 to
            /// SystemError at 5.
            /// </summary>
            internal new static IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2092:'DynamicallyAccessedMemberTypes.All' in type argument does not match corresponding constructor", Justification = "Members preserved due to type preservation rules")]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get
                {
                    return _members;
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2092:'DynamicallyAccessedMemberTypes.All' in type argument does not match corresponding constructor", Justification = "Members preserved due to type preservation rules")]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2113:Method 'get_ThresholdType' is annotated with 'DynamicallyAccessedMembersAttribute', its overriding method 'Type AdRequestError.Code.get_ThresholdType()' is not.", Justification = "We error (warning->error) on missing trimmer annotations.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType
            {
                get
                {
                    return _members.ManagedPeerType;
                }
            }

            internal Code(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Static table for AdRequestError$Code. Static initializers run before any instance
            /// exists, so placing it ahead of the constructor has no effect on order.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/common/AdRequestError$Code", typeof(Code));

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequestError']/class[@name='Code']/constructor[@name='AdRequestError.Code' and count(parameter)=0]"
            [global::Android.Runtime.Register(".ctor", "()V", "")]
            public unsafe Code() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Same early return as the outer constructor, for a peer that already has a Java
                // object attached.
                if (Handle != IntPtr.Zero)
                    return;

                const string __id = "()V";
                try
                {
                    // Two-phase creation with null arguments, matching the ()V signature. The
                    // local reference is adopted by SetHandle between the two phases.
                    var __rm = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), null);
                    SetHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, null);
                }
                finally
                {
                }
            }
        }
    }
}
