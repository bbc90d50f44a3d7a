/*
 * Binds a Java enum of ad themes as AdTheme, a subclass of Java.Lang.Enum. The Dark and Light
 * properties read the enum's static fields through JNI on each access, and ValueOf and Values call
 * the enum's static lookup methods; none of them keeps a .NET-side cache. Instances reach .NET
 * through these members or through GetObject on a returned reference, as in
 * AdRequest.PreferredTheme. They go back to Java by their handle, as in
 * AdRequest.Builder.SetPreferredTheme.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdTheme']"
    [global::Android.Runtime.Register("com/yandex/mobile/ads/common/AdTheme", DoNotGenerateAcw = true)]
    public sealed partial class AdTheme : global::Java.Lang.Enum
    {

        // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdTheme']/field[@name='DARK']"
        [Register("DARK")]
        public static global::Com.Yandex.Mobile.Ads.Common.AdTheme Dark
        {
            get
            {
                // Static field key: the field name, a dot, then the field's JNI type descriptor.
                const string __id = "DARK.Lcom/yandex/mobile/ads/common/AdTheme;";

                // GetObjectValue reads the static field and yields a local reference.
                JniObjectReference __result = _members.StaticFields.GetObjectValue(__id);
                // GetObject takes ownership of that reference and returns the managed peer for the
                // Java constant, creating one through the internal constructor if none exists yet.
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdTheme>(__result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdTheme']/field[@name='LIGHT']"
        [Register("LIGHT")]
        public static global::Com.Yandex.Mobile.Ads.Common.AdTheme Light
        {
            get
            {
                const string __id = "LIGHT.Lcom/yandex/mobile/ads/common/AdTheme;";

                // Same lookup as Dark, but for the LIGHT field.
                JniObjectReference __result = _members.StaticFields.GetObjectValue(__id);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdTheme>(__result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// JNI class handle for the Java enum class. Static field reads and static method calls
        /// resolve their IDs against it through _members.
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

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2113:Method 'get_ThresholdType' is annotated with 'DynamicallyAccessedMembersAttribute', its overriding method 'Type AdTheme.get_ThresholdType()' is not.", Justification = "We error (warning->error) on missing trimmer annotations.")]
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
        /// Wrapping constructor the runtime uses for an enum constant reference that has no managed
        /// peer yet.
        /// </summary>
        internal AdTheme(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdTheme']/method[@name='a' and count(parameter)=0]"
        [global::Android.Runtime.Register("a", "()Ljava/lang/String;", "")]
        public unsafe string A()
        {
            const string __id = "a.()Ljava/lang/String;";
            try
            {
                // Nonvirtual invocation: the Java method is called exactly as AdTheme declares it,
                // with no override lookup.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                // The String result is converted with GetString, and a null result becomes null.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdTheme']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdTheme;", "")]
        public static unsafe global::Com.Yandex.Mobile.Ads.Common.AdTheme ValueOf(string value)
        {
            const string __id = "valueOf.(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdTheme;";
            // valueOf takes a constant's name. The .NET string is copied to a Java string here and
            // deleted in finally.
            IntPtr native_value = JNIEnv.NewString(value);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_value);
                // Static call: only the class's method ID and the argument are passed, with no
                // instance handle. The Java enum valueOf rejects an unknown name with
                // IllegalArgumentException, which reaches the caller as a managed Java.Lang
                // exception.
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdTheme>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_value);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdTheme']/method[@name='values' and count(parameter)=0]"
        [global::Android.Runtime.Register("values", "()[Lcom/yandex/mobile/ads/common/AdTheme;", "")]
        public static unsafe global::Com.Yandex.Mobile.Ads.Common.AdTheme[] Values()
        {
            const string __id = "values.()[Lcom/yandex/mobile/ads/common/AdTheme;";
            try
            {
                // values() returns a Java array of every constant, as a local reference.
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                // GetArray builds a managed AdTheme[] from the array's elements and deletes the
                // array's local reference. The result is a .NET array, so changing it does not
                // change the Java enum.
                return (global::Com.Yandex.Mobile.Ads.Common.AdTheme[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Com.Yandex.Mobile.Ads.Common.AdTheme));
            }
            finally
            {
            }
        }

        /// <summary>
        /// Static table bound to the Java enum class. Every field read and method call above goes
        /// through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/common/AdTheme", typeof(AdTheme));

    }
}
