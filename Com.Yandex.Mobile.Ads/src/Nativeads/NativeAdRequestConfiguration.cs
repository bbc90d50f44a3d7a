/*
 * Binds a Java request-configuration class and its nested Builder. A request is assembled by
 * constructing a Builder with an ad unit ID and chaining setters, each of which calls the matching
 * Java method and wraps the builder it returns. Build then wraps the resulting configuration; the
 * outer class has no public constructor, so in the code shown configurations come only from Build.
 * String, list and map arguments become temporary local JNI references that are deleted in finally
 * once the call returns. Arguments that are already Java objects are passed by handle and kept
 * reachable with GC.KeepAlive.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads {
	/// <summary>
	/// <para>
	///  Native ad request configuration. Holds all the needed ad request parameters. To build an ad request you should use the <c> NativeAdRequestConfiguration.Builder </c> .
	/// </para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration", DoNotGenerateAcw=true)]
	public sealed class NativeAdRequestConfiguration : global::Java.Lang.Object {

		/// <summary>
		/// Caches the outer Java class. Builder keeps its own members because its JNI name,
		/// NativeAdRequestConfiguration$Builder, denotes a separate Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration", typeof (NativeAdRequestConfiguration));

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

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal and wrapping an existing reference; GetObject uses it when Build returns a
		/// configuration that has no managed peer yet.
		/// </summary>
		internal NativeAdRequestConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// <para>
		///  Native ad request builder. Use it to build <c> NativeAdRequestConfiguration </c>.
		/// </para>
		/// </summary>
		/// <java-name>
		/// com/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder
		/// </java-name>
		[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder", typeof (Builder));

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

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when a builder returned from Java has no registered managed peer and GetObject
			/// must create a wrapper for it.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// <para>
			///  Create a new request builder for the specified ad unit.
			/// </para>
			/// </summary>
			/// <java-name>
			/// com.yandex.mobile.ads.nativeads.NativeAdRequestConfiguration$Builder(java.lang.String)
			/// </java-name>
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdRequestConfiguration.Builder']/constructor[@name='NativeAdRequestConfiguration.Builder' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe Builder (string adUnitId)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creating a Java builder if the base constructor has already attached one.
				if (Handle != IntPtr.Zero)
					return;

				// adUnitId becomes a new Java string local reference, freed in finally after the
				// Java constructor has run or thrown.
				IntPtr native_adUnitId = JNIEnv.NewString (adUnitId);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_adUnitId);
					// As in other bound constructors, SetHandle takes ownership of the new
					// object's local reference between the allocation and construction steps.
					SetHandle (
							_members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args).Handle,
							JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_adUnitId);
				}
			}

			/// <summary>
			/// <para>
			///  Build a request with the params set for a builder.
			/// </para>
			/// </summary>
			/// <returns>
			///  A configuration with the parameters set for a builder.
			/// </returns>
			/// <java-name>
			/// build
			/// </java-name>
			[Register ("build", "()Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration? Build ()
			{
				const string __id = "build.()Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;";
				try {
					// The returned local reference to the configuration is taken over by
					// GetObject; a null reference from Java comes back as null.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// <para>
			///  Set ad age restriction at the time of ad request.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setAge
			/// </java-name>
			[Register ("setAge", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetAge (string? age)
			{
				// Each id joins the Java method name with its JNI signature; _members uses this
				// string as the key under which it caches the resolved method ID.
				const string __id = "setAge.(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				// Converts age to a temporary Java string local reference that is deleted in
				// finally, so repeated setter calls do not pile up local references.
				IntPtr native_age = JNIEnv.NewString (age);
				try {
					// One JNI argument slot on the stack; it lasts only for this call and needs no
					// cleanup.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_age);
					// Abstract invocation always dispatches virtually, which is enough because
					// Builder is sealed and has no managed overrides.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					// GetObject takes over the returned local reference. If Java returns this same
					// builder, GetObject yields the already-registered wrapper, so a chain of
					// setters keeps working on one object.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_age);
				}
			}

			/// <summary>
			/// <para>
			///  Sets the bidding data to load an advertisement enabled for real-time bidding.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setBiddingData
			/// </java-name>
			[Register ("setBiddingData", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetBiddingData (string? biddingData)
			{
				const string __id = "setBiddingData.(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				// Same temporary-string conversion and cleanup as SetAge, applied to the bidding
				// data.
				IntPtr native_biddingData = JNIEnv.NewString (biddingData);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_biddingData);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					// A null reference from Java comes back as null, so code that chains on the
					// result would then get a NullReferenceException.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_biddingData);
				}
			}

			/// <summary>
			/// <para>
			///  Set the context of a page where the ad will be shown.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setContextQuery
			/// </java-name>
			[Register ("setContextQuery", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetContextQuery (string? contextQuery)
			{
				const string __id = "setContextQuery.(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				// contextQuery takes the same temporary-string path, and the returned builder is
				// wrapped as in SetAge.
				IntPtr native_contextQuery = JNIEnv.NewString (contextQuery);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_contextQuery);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_contextQuery);
				}
			}

			/// <summary>
			/// <para>
			///  Set the list of strings to describe the context of the page where the ad will be shown.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setContextTags
			/// </java-name>
			[Register ("setContextTags", "(Ljava/util/List;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetContextTags (global::System.Collections.Generic.IList<string?>? contextTags)
			{
				const string __id = "setContextTags.(Ljava/util/List;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				// JavaList.ToLocalJniHandle produces a local reference to a Java List standing for
				// contextTags, and the Java method receives that reference.
				IntPtr native_contextTags = global::Android.Runtime.JavaList<string?>.ToLocalJniHandle (contextTags);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_contextTags);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Both steps are needed: DeleteLocalRef frees the list reference, and
					// GC.KeepAlive keeps contextTags reachable until the call has returned.
					JNIEnv.DeleteLocalRef (native_contextTags);
					GC.KeepAlive (contextTags);
				}
			}

			/// <summary>
			/// <para>
			///  Set gender for request.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setGender
			/// </java-name>
			[Register ("setGender", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetGender (string? gender)
			{
				const string __id = "setGender.(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				// gender is sent as a Java string exactly as given; the binding does no checking
				// of its value.
				IntPtr native_gender = JNIEnv.NewString (gender);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_gender);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_gender);
				}
			}

			/// <summary>
			/// <para>
			///  Set current user location.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setLocation
			/// </java-name>
			[Register ("setLocation", "(Landroid/location/Location;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetLocation (global::Android.Locations.Location? location)
			{
				const string __id = "setLocation.(Landroid/location/Location;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Location is already a Java object, so its existing handle is passed and
					// there is no local reference to delete; GC.KeepAlive alone covers its
					// lifetime.
					__args [0] = new JniArgumentValue ((location == null) ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (location);
				}
			}

			/// <summary>
			/// <para>
			///  Set an additional request parameters in the format of key-value pairs.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setParameters
			/// </java-name>
			[Register ("setParameters", "(Ljava/util/Map;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetParameters (global::System.Collections.Generic.IDictionary<string, string?>? parameters)
			{
				const string __id = "setParameters.(Ljava/util/Map;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				// JavaDictionary.ToLocalJniHandle produces a local reference to a Java Map for
				// parameters; keys are typed as non-nullable strings, while values may be null.
				IntPtr native_parameters = global::Android.Runtime.JavaDictionary<string, string?>.ToLocalJniHandle (parameters);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_parameters);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the map reference and keeps parameters reachable until the Java call
					// has returned.
					JNIEnv.DeleteLocalRef (native_parameters);
					GC.KeepAlive (parameters);
				}
			}

			/// <summary>
			/// <para>
			///  Set the preferred theme of ad.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setPreferredTheme
			/// </java-name>
			[Register ("setPreferredTheme", "(Lcom/yandex/mobile/ads/common/AdTheme;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetPreferredTheme (global::Com.Yandex.Mobile.Ads.Common.AdTheme? preferredTheme)
			{
				const string __id = "setPreferredTheme.(Lcom/yandex/mobile/ads/common/AdTheme;)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// preferredTheme is a bound Java object and is passed by handle like Location;
					// null is sent as a null Java reference.
					__args [0] = new JniArgumentValue ((preferredTheme == null) ? IntPtr.Zero : ((global::Java.Lang.Object) preferredTheme).Handle);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (preferredTheme);
				}
			}

			/// <summary>
			/// <para>
			///  Set flag to load images and icon.
			/// </para>
			/// </summary>
			/// <java-name>
			/// setShouldLoadImagesAutomatically
			/// </java-name>
			[Register ("setShouldLoadImagesAutomatically", "(Z)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder? SetShouldLoadImagesAutomatically (bool shouldLoadImagesAutomatically)
			{
				const string __id = "setShouldLoadImagesAutomatically.(Z)Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The bool travels as a JNI boolean (signature Z), a primitive with no
					// reference to free, so the finally block is empty.
					__args [0] = new JniArgumentValue (shouldLoadImagesAutomatically);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod (__id,  this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration.Builder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}

	}
}
