/*
 * Supplies two string constants, "female" and "male", alongside a binding for the Java class that
 * declares them. Because they are C# const strings, callers get the literal at compile time and
 * reading them makes no JNI call. They are plain strings, which fits the string parameter of
 * AdRequest.Builder.SetGender, but nothing in that setter limits it to these two values.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='Gender']"
    [global::Android.Runtime.Register("com/yandex/mobile/ads/common/Gender", DoNotGenerateAcw = true)]
    public sealed partial class Gender : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='Gender']/field[@name='FEMALE']"
        [Register("FEMALE")]
        public const string Female = (string)"female";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='Gender']/field[@name='MALE']"
        [Register("MALE")]
        public const string Male = (string)"male";

        /// <summary>
        /// JNI class handle for the Java Gender class. It is needed only when the class itself is
        /// used through JNI; the constants never touch it.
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

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2113:Method 'get_ThresholdType' is annotated with 'DynamicallyAccessedMembersAttribute', its overriding method 'Type Gender.get_ThresholdType()' is not.", Justification = "We error (warning->error) on missing trimmer annotations.")]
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
        /// Wraps an existing Java Gender reference; no public constructor is declared here.
        /// </summary>
        internal Gender(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        /// <summary>
        /// Static table bound to the Java Gender class. The const strings above do not depend on
        /// it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/common/Gender", typeof(Gender));
    }
}
