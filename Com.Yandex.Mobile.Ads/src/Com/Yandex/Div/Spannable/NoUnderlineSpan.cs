/*
 * Wraps a Java UnderlineSpan subclass so C# code can put it on Android text and leave text without
 * a line under it. One static JniPeerMembers, built when the type is first used, links this class
 * to its Java name. The class handle, threshold and member-lookup properties all read from that
 * object. The public constructor creates a new Java object, and the internal one wraps a Java
 * object that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Div.Spannable
{
    /// <summary>
    /// A [android.text.style.UnderlineSpan] which never draws underline under text.
    /// </summary>
    [global::Android.Runtime.Register("com/yandex/div/spannable/NoUnderlineSpan", DoNotGenerateAcw = true)]
    public sealed class NoUnderlineSpan : global::Android.Text.Style.UnderlineSpan
    {
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// Both threshold properties report this binding's own Java class and managed type to the
        /// base wrapper classes.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The runtime calls this to wrap a Java object that already exists; transfer decides
        /// whether the wrapper owns javaReference.
        /// </summary>
        internal
        NoUnderlineSpan(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// All instances share this object, and the Java class name here matches the one in the
        /// Register attribute.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/div/spannable/NoUnderlineSpan", typeof(NoUnderlineSpan));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.div.spannable']/class[@name='NoUnderlineSpan']/constructor[@name='NoUnderlineSpan' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe NoUnderlineSpan ()
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is not zero means a Java object is already bound, so the method
            // returns and makes no second instance.
            if (Handle != IntPtr.Zero)
                return;

            // The order start, SetHandle, finish is required. FinishCreateInstance receives this
            // wrapper and depends on its handle already being set.
            var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            // TransferLocalRef passes ownership of the new local reference to the wrapper.
            SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }
    }
}
