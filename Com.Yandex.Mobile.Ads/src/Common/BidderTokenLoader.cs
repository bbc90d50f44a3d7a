/*
 * Exposes one static Java method that loads a bidder token for an Android Context and reports to a
 * listener object. LoadBidderToken only passes the two object handles to Java and returns nothing;
 * anything the listener receives arrives through the listener's own methods. There is no public
 * constructor and no instance member here, so the type is used only through that static call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='BidderTokenLoader']"
    [global::Android.Runtime.Register("com/yandex/mobile/ads/common/BidderTokenLoader", DoNotGenerateAcw = true)]
    public sealed partial class BidderTokenLoader : global::Java.Lang.Object
    {

        /// <summary>
        /// JNI class handle for the Java loader class; the static call below is resolved against it
        /// through _members.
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

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2113:Method 'get_ThresholdType' is annotated with 'DynamicallyAccessedMembersAttribute', its overriding method 'Type BidderTokenLoader.get_ThresholdType()' is not.", Justification = "We error (warning->error) on missing trimmer annotations.")]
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
        /// Wrapping constructor for an existing Java reference; no public constructor is declared
        /// here.
        /// </summary>
        internal BidderTokenLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='BidderTokenLoader']/method[@name='loadBidderToken' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.yandex.mobile.ads.common.BidderTokenLoadListener']]"
        [global::Android.Runtime.Register("loadBidderToken", "(Landroid/content/Context;Lcom/yandex/mobile/ads/common/BidderTokenLoadListener;)V", "")]
        public static unsafe void LoadBidderToken(global::Android.Content.Context context, global::Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListener listener)
        {
            // Signature: a Context and a listener, returning void.
            const string __id = "loadBidderToken.(Landroid/content/Context;Lcom/yandex/mobile/ads/common/BidderTokenLoadListener;)V";
            try
            {
                // Two stack slots, filled in the same order as the parameters in the signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // A Context is already bound to Java, so its handle is passed directly; null
                // becomes a zero handle, which Java receives as null.
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // The interface value is cast to Java.Lang.Object to reach its handle. The
                // listener must therefore be implemented by a Java.Lang.Object subclass; any other
                // implementation throws InvalidCastException before the Java call.
                __args[1] = new JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
                // Static void call on the class. Nothing is returned, and a Java exception raised
                // during the call surfaces as a managed exception.
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                // KeepAlive on both arguments stops their wrappers, and so their Java references,
                // from being finalized while JNI is using the raw handles.
                GC.KeepAlive(context);
                GC.KeepAlive(listener);
            }
        }

        /// <summary>
        /// Static table bound to the Java loader class, created once at type initialization.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/common/BidderTokenLoader", typeof(BidderTokenLoader));
    }
}
