/*
 * Wraps a Java StrikethroughSpan subclass so C# code can put it on Android text and leave text
 * without a line through it. One static JniPeerMembers, built when the type is first used, links
 * this class to its Java name. The class handle, threshold and member-lookup properties all read
 * from that object. The public constructor creates a new Java object, and the internal one wraps a
 * Java object that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Div.Spannable
{
    /// <summary>
    /// A [android.text.style.StrikethroughSpan] which never draws line through text.
    /// </summary>
    [global::Android.Runtime.Register("com/yandex/div/spannable/NoStrikethroughSpan", DoNotGenerateAcw = true)]
    public sealed class NoStrikethroughSpan : global::Android.Text.Style.StrikethroughSpan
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
        /// ThresholdClass and ThresholdType report this binding's own Java class and managed type
        /// to the base wrapper classes.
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
        /// The runtime uses this to wrap an existing Java object; transfer says whether this
        /// wrapper takes ownership of javaReference.
        /// </summary>
        internal
        NoStrikethroughSpan(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// All instances share this object, and its Java class name matches the one in the Register
        /// attribute on the class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/div/spannable/NoStrikethroughSpan", typeof(NoStrikethroughSpan));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.div.spannable']/class[@name='NoStrikethroughSpan']/constructor[@name='NoStrikethroughSpan' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe NoStrikethroughSpan ()
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java object is already bound to this wrapper, so a second Java
            // instance is never created.
            if (Handle != IntPtr.Zero)
                return;

            // Creation runs in three steps: start, then SetHandle, then finish. The finish step is
            // handed this wrapper, so the handle has to be set before it runs.
            var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            // TransferLocalRef gives the new local reference to the wrapper, which then owns it
            // and releases it.
            SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }
    }
}
