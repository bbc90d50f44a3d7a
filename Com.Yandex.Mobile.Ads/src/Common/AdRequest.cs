/*
 * Exposes a Java ad-request object and its builder to .NET through JNI. Creating a Builder makes
 * the Java builder, each Set* call converts one .NET value to a JNI reference, calls the matching
 * Java setter and wraps the returned builder, and Build calls the Java build method and wraps its
 * result as an AdRequest. AdRequest is read-only from .NET: each property getter makes one Java
 * getter call and converts the returned reference to a string, list, dictionary, Location or
 * AdTheme. Every call is found by a name-plus-JNI-signature key resolved against the class that
 * _members is bound to, so each key must match the Java method exactly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Common
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']"
    [global::Android.Runtime.Register("com/yandex/mobile/ads/common/AdRequest", DoNotGenerateAcw = true)]
    public sealed partial class AdRequest : global::Java.Lang.Object
    {

        /// <summary>
        /// JNI class handle for the Java AdRequest class, taken from the peer-member table. It is
        /// resolved from the class name string passed to _members, so a wrong name shows up as a
        /// JNI lookup failure at run time, not at compile time.
        /// </summary>
        internal new static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the binding runtime the per-class table that every lookup below uses; returning
        /// another table would send calls to another Java class's method IDs.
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
        /// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
        /// which .NET type this wrapper binds. For this sealed class, both name AdRequest itself.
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

        /// <summary>
        /// The .NET half of the threshold pair: the managed type registered with _members, which is
        /// typeof(AdRequest).
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2113:Method 'get_ThresholdType' is annotated with 'DynamicallyAccessedMembersAttribute', its overriding method 'Type AdRequest.get_ThresholdType()' is not.", Justification = "We error (warning->error) on missing trimmer annotations.")]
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
        /// Wraps an existing Java reference instead of creating a Java object. transfer says
        /// whether the wrapper takes over a local reference or leaves it alone. The runtime uses
        /// this constructor when GetObject needs a new peer for a returned reference, as in
        /// Builder.Build.
        /// </summary>
        internal AdRequest(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/method[@name='getAge' and count(parameter)=0]"
        public unsafe string Age
        {
            [global::Android.Runtime.Register("getAge", "()Ljava/lang/String;", "")]
            get
            {
                // Lookup key: the Java method name, a dot, then the JNI signature.
                // ()Ljava/lang/String; means no arguments and a java.lang.String result. _members
                // caches the resolved method ID per key, so only the first call pays for the
                // lookup.
                const string __id = "getAge.()Ljava/lang/String;";
                try
                {
                    // The argument pointer is null because getAge takes no parameters. The method
                    // is dispatched virtually on this object's Java handle and yields a local
                    // reference to the returned string.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // GetString copies the Java string into a .NET string. Because of
                    // TransferLocalRef, it then deletes the local reference. A null Java result
                    // comes back as null, so callers must handle a missing age.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/method[@name='getBiddingData' and count(parameter)=0]"
        public unsafe string BiddingData
        {
            [global::Android.Runtime.Register("getBiddingData", "()Ljava/lang/String;", "")]
            get
            {
                const string __id = "getBiddingData.()Ljava/lang/String;";
                try
                {
                    // Same pattern as Age. Every read makes a fresh JNI call and builds a new .NET
                    // string, so reading this in a loop crosses into Java each time.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // The local reference is released inside GetString; no cleanup is needed in
                    // the empty finally block.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/method[@name='getContextQuery' and count(parameter)=0]"
        public unsafe string ContextQuery
        {
            [global::Android.Runtime.Register("getContextQuery", "()Ljava/lang/String;", "")]
            get
            {
                const string __id = "getContextQuery.()Ljava/lang/String;";
                try
                {
                    // Nothing is cached on the .NET side; the value is whatever the Java object
                    // returns at the moment of the read, or null.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/method[@name='getContextTags' and count(parameter)=0]"
        public unsafe global::System.Collections.Generic.IList<string> ContextTags
        {
            [global::Android.Runtime.Register("getContextTags", "()Ljava/util/List;", "")]
            get
            {
                const string __id = "getContextTags.()Ljava/util/List;";
                try
                {
                    // The JNI signature says only java.util.List; the string element type comes
                    // from the .NET declaration alone, not from the Java signature.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // FromJniHandle presents the returned Java list as an IList<string> and takes
                    // ownership of the local reference. A null Java list yields null, not an empty
                    // list.
                    return global::Android.Runtime.JavaList<string>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/method[@name='getGender' and count(parameter)=0]"
        public unsafe string Gender
        {
            [global::Android.Runtime.Register("getGender", "()Ljava/lang/String;", "")]
            get
            {
                const string __id = "getGender.()Ljava/lang/String;";
                try
                {
                    // Returns whatever string the Java object holds. The Gender constants are
                    // plain strings, so nothing on this side limits the value to them.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/method[@name='getLocation' and count(parameter)=0]"
        public unsafe global::Android.Locations.Location Location
        {
            [global::Android.Runtime.Register("getLocation", "()Landroid/location/Location;", "")]
            get
            {
                const string __id = "getLocation.()Landroid/location/Location;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // GetObject maps the local reference to an Android Location peer. It reuses a
                    // wrapper already registered for that Java object, creates one otherwise, and
                    // returns null for a null result.
                    return global::Java.Lang.Object.GetObject<global::Android.Locations.Location>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/method[@name='getParameters' and count(parameter)=0]"
        public unsafe global::System.Collections.Generic.IDictionary<string, string> Parameters
        {
            [global::Android.Runtime.Register("getParameters", "()Ljava/util/Map;", "")]
            get
            {
                const string __id = "getParameters.()Ljava/util/Map;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // A Java Map of String to String, surfaced as IDictionary<string, string>.
                    // Ownership of the local reference passes to the wrapper, and a null map
                    // yields null.
                    return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/method[@name='getPreferredTheme' and count(parameter)=0]"
        public unsafe global::Com.Yandex.Mobile.Ads.Common.AdTheme PreferredTheme
        {
            [global::Android.Runtime.Register("getPreferredTheme", "()Lcom/yandex/mobile/ads/common/AdTheme;", "")]
            get
            {
                const string __id = "getPreferredTheme.()Lcom/yandex/mobile/ads/common/AdTheme;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // The returned Java enum constant is wrapped as AdTheme through GetObject; a
                    // null result maps to null.
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdTheme>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }
        /// <summary>
        /// Static member table created once, at type initialization, bound to the Java class name
        /// and to typeof(AdRequest). Every property above and the three overrides read it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/common/AdRequest", typeof(AdRequest));

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']"
        [global::Android.Runtime.Register("com/yandex/mobile/ads/common/AdRequest$Builder", DoNotGenerateAcw = true)]
        public sealed partial class Builder : global::Java.Lang.Object
        {

            /// <summary>
            /// The nested Builder keeps its own _members, bound to AdRequest$Builder, which is the
            /// JNI name of the nested Java class. Its overrides return that table, not the outer
            /// class's table.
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

            /// <summary>
            /// Managed type registered for the builder. Together with ThresholdClass, it tells the
            /// runtime which class this peer binds when dispatching calls.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2113:Method 'get_ThresholdType' is annotated with 'DynamicallyAccessedMembersAttribute', its overriding method 'Type AdRequest.Builder.get_ThresholdType()' is not.", Justification = "We error (warning->error) on missing trimmer annotations.")]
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
            /// Wrapping constructor, used when a Java builder reference needs a managed peer, for
            /// example the reference a setter returns.
            /// </summary>
            internal Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/constructor[@name='AdRequest.Builder' and count(parameter)=0]"
            [global::Android.Runtime.Register(".ctor", "()V", "")]
            public unsafe Builder() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Handle is already non-zero when the runtime is activating this peer for a Java
                // builder that already exists. In that case no second Java builder is created.
                if (Handle != IntPtr.Zero)
                    return;

                // ()V: the Java constructor takes no arguments, and, like every JNI constructor
                // signature, returns void.
                const string __id = "()V";
                try
                {
                    // Creation takes two steps around SetHandle. StartCreateInstance obtains the
                    // new Java object for this.GetType().
                    var __rm = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), null);
                    // SetHandle binds the new object to this wrapper and takes ownership of its
                    // local reference. From then on, Handle is non-zero and later calls on this
                    // builder have a target.
                    SetHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    // FinishCreateInstance completes the Java constructor call with the same key
                    // and the same null argument list.
                    _members.InstanceMethods.FinishCreateInstance(__id, this, null);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='build' and count(parameter)=0]"
            [global::Android.Runtime.Register("build", "()Lcom/yandex/mobile/ads/common/AdRequest;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest Build()
            {
                const string __id = "build.()Lcom/yandex/mobile/ads/common/AdRequest;";
                try
                {
                    // Calls the Java build method on the builder's current settings; the builder's
                    // handle is the call target.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, null);
                    // The result is wrapped as an AdRequest through its internal constructor, or
                    // as null if Java returns null.
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='setAge' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("setAge", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder SetAge(string age)
            {
                const string __id = "setAge.(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;";
                // NewString copies the .NET string into a new Java string local reference. A null
                // age becomes a zero handle, which Java receives as null.
                IntPtr native_age = JNIEnv.NewString(age);
                try
                {
                    // The argument array lives on the stack for this call only. It has one slot
                    // because setAge takes a single String.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_age);
                    // The Java setter returns a builder reference, as a local reference to be
                    // wrapped.
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                    // When the returned reference is the same Java object as this builder,
                    // GetObject hands back the existing managed peer, so chained calls keep
                    // working on one builder.
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Deleting the temporary string in finally also runs when the Java call
                    // throws. Many setter calls in one native frame therefore do not pile up local
                    // references.
                    JNIEnv.DeleteLocalRef(native_age);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='setBiddingData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("setBiddingData", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder SetBiddingData(string biddingData)
            {
                const string __id = "setBiddingData.(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;";
                // Same string marshalling as SetAge: copy in, call, delete the copy. A null
                // biddingData is sent as a Java null.
                IntPtr native_biddingData = JNIEnv.NewString(biddingData);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_biddingData);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_biddingData);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='setContextQuery' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("setContextQuery", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder SetContextQuery(string contextQuery)
            {
                const string __id = "setContextQuery.(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;";
                // The query string goes through the same copy, call and delete steps as the other
                // string setters.
                IntPtr native_contextQuery = JNIEnv.NewString(contextQuery);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_contextQuery);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_contextQuery);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='setContextTags' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
            [global::Android.Runtime.Register("setContextTags", "(Ljava/util/List;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder SetContextTags(global::System.Collections.Generic.IList<string> contextTags)
            {
                const string __id = "setContextTags.(Ljava/util/List;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;";
                // ToLocalJniHandle produces a Java list local reference for the .NET list, or a
                // zero handle when contextTags is null.
                IntPtr native_contextTags = global::Android.Runtime.JavaList<string>.ToLocalJniHandle(contextTags);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_contextTags);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // The converted list's local reference is deleted after the call.
                    JNIEnv.DeleteLocalRef(native_contextTags);
                    // KeepAlive keeps contextTags reachable up to this point, so a wrapper behind
                    // that handle cannot be finalized while the call runs.
                    GC.KeepAlive(contextTags);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='setGender' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("setGender", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder SetGender(string gender)
            {
                const string __id = "setGender.(Ljava/lang/String;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;";
                // Forwards any string, including Gender.Female, Gender.Male, or null.
                IntPtr native_gender = JNIEnv.NewString(gender);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_gender);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_gender);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='setLocation' and count(parameter)=1 and parameter[1][@type='android.location.Location']]"
            [global::Android.Runtime.Register("setLocation", "(Landroid/location/Location;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder SetLocation(global::Android.Locations.Location location)
            {
                const string __id = "setLocation.(Landroid/location/Location;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // A Location already has a Java handle, so it is passed directly with no
                    // conversion; null becomes a zero handle. No local reference is created here,
                    // so there is nothing to delete afterwards.
                    __args[0] = new JniArgumentValue((location == null) ? IntPtr.Zero : ((global::Java.Lang.Object)location).Handle);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Keeps location reachable so its Java reference is not released by
                    // finalization while JNI uses its raw handle.
                    GC.KeepAlive(location);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='setParameters' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
            [global::Android.Runtime.Register("setParameters", "(Ljava/util/Map;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder SetParameters(global::System.Collections.Generic.IDictionary<string, string> parameters)
            {
                const string __id = "setParameters.(Ljava/util/Map;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;";
                // The dictionary becomes a Java map local reference, or a zero handle when
                // parameters is null.
                IntPtr native_parameters = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle(parameters);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_parameters);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_parameters);
                    // Cleanup pairs with SetContextTags: the map reference is deleted, and the
                    // .NET dictionary is kept reachable until the call has returned.
                    GC.KeepAlive(parameters);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/class[@name='AdRequest']/class[@name='Builder']/method[@name='setPreferredTheme' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.common.AdTheme']]"
            [global::Android.Runtime.Register("setPreferredTheme", "(Lcom/yandex/mobile/ads/common/AdTheme;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;", "")]
            public unsafe global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder SetPreferredTheme(global::Com.Yandex.Mobile.Ads.Common.AdTheme preferredTheme)
            {
                const string __id = "setPreferredTheme.(Lcom/yandex/mobile/ads/common/AdTheme;)Lcom/yandex/mobile/ads/common/AdRequest$Builder;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // An AdTheme wrapper already holds the handle of the Java enum constant, so
                    // that handle is passed as it is. null is sent as a Java null.
                    __args[0] = new JniArgumentValue((preferredTheme == null) ? IntPtr.Zero : ((global::Java.Lang.Object)preferredTheme).Handle);
                    var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    GC.KeepAlive(preferredTheme);
                }
            }

            /// <summary>
            /// The builder's own table, bound to AdRequest$Builder. Every builder call, including
            /// the constructor, resolves its method IDs through it.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/common/AdRequest$Builder", typeof(Builder));
        }
    }
}
