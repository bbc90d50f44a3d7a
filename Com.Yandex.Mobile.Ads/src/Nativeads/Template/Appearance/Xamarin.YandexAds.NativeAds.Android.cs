/*
 * Exposes a Java Parcelable appearance object and its nested Builder to C# by forwarding members
 * across JNI. Callers create a Builder, chain its With calls to pass Java appearance objects
 * (text, image, button, rating, banner) into the Java builder, and then call Build to get a
 * NativeTemplateAppearance. That object's read-only properties query the Java object again on
 * every access. Both classes keep a static JniPeerMembers cache, and every call finds its Java
 * target there through a "name.signature" string that must match the Java side exactly. Managed
 * arguments go out as raw JNI handles, and each returned local reference is wrapped into a managed
 * peer that takes ownership of it.
 */
#pragma warning disable 1591

namespace Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance {
	using System;
	using Android.Runtime;
	using Java.Interop;

	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance", DoNotGenerateAcw=true)]
	public sealed partial class NativeTemplateAppearance : global::Java.Lang.Object, global::Android.OS.IParcelable {


		/// <summary>
		/// Reads the static CREATOR field that Android's Parcelable contract requires, so managed
		/// code can hand it wherever a Parcelable.Creator is expected.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			// The key is the field name followed by its JNI type descriptor, and a mismatch with
			// the Java field makes the lookup fail at run time. TransferLocalRef lets the returned
			// wrapper take over the local reference and release it, so repeated reads leak no JNI
			// references. This property stores nothing, so each access performs the read again.
			get { return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef); }
		}
		/// <summary>
		/// Raw JNI class handle for the Java type, taken from the shared _members cache rather than
		/// looked up separately.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's own member cache, so inherited JNI calls
		/// resolve against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the base runtime which Java class this binding
		/// represents; both values come from the same _members cache, so they cannot disagree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered with _members, which here is NativeTemplateAppearance
		/// itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// One cache per bound Java class. It resolves the class from this JNI name and keeps
		/// method and field IDs under their "name.signature" keys. The class name here and every
		/// key string below must match the Java side exactly, or the lookup fails when the member
		/// is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance", typeof (NativeTemplateAppearance));

		/// <summary>
		/// Wrapping constructor used by the runtime, for example through GetObject, when a Java
		/// reference already exists. The transfer argument says whether this wrapper takes
		/// ownership of that reference. Managed code gets instances from Builder.Build or from Java
		/// calls that return one.
		/// </summary>
		internal NativeTemplateAppearance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Calls the Java getter on every access instead of caching the result. A null Java result
		/// arrives as a zero handle, which GetObject turns into null, and that is why the type is
		/// nullable.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? AgeAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getAgeAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getAgeAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
			get {
				// InvokeAbstractObjectMethod always dispatches virtually through JNI.
				// TransferLocalRef makes the new wrapper own the returned local reference and
				// release it.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getAgeAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The only getter here typed BannerAppearance. It follows the same call-then-wrap path as
		/// the text getters above and below.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance? BannerAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getBannerAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBannerAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getBannerAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Text style getter. It shares its key pattern "getX.()L...;" with the other
		/// TextAppearance getters, so only the method name differs.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? BodyAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getBodyAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBodyAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getBodyAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The only getter returning a ButtonAppearance. Its key's return descriptor must name that
		/// class, or JNI lookup fails.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ButtonAppearance? CallToActionAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getCallToActionAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCallToActionAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ButtonAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getCallToActionAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Another TextAppearance getter. Like the others, it returns null when the Java object
		/// holds no value for it.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? DomainAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getDomainAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDomainAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getDomainAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// One of two getters that return an ImageAppearance. The other is the ImageAppearance
		/// property below.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance? FaviconAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getFaviconAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFaviconAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getFaviconAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The property shares its name with its own type. The global:: qualified type names
		/// throughout this file keep references to the ImageAppearance type from resolving to this
		/// property.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance? ImageAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getImageAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getImageAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;", "")]
			get {
				// The JNI method key and the wrapper's type parameter must describe the same Java
				// class. Otherwise the wrapper would be built for the wrong type.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getImageAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The only RatingAppearance getter. Like BannerAppearance and ImageAppearance, it is named
		/// after its own type and relies on global:: qualification.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.RatingAppearance? RatingAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getRatingAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getRatingAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.RatingAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getRatingAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// TextAppearance getter. Each read crosses JNI, so callers reading it often may want to
		/// keep the returned wrapper.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? ReviewCountAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getReviewCountAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getReviewCountAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getReviewCountAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// TextAppearance getter whose Java method key is "getSponsoredAppearance". Its descriptor
		/// is identical to the other text getters.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? SponsoredAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getSponsoredAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSponsoredAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getSponsoredAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// TextAppearance getter with the same null handling as the rest. A zero handle from Java
		/// becomes null here.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? TitleAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getTitleAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getTitleAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getTitleAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The last of seven getters typed TextAppearance. It has the same shape as the others.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? WarningAppearance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='getWarningAppearance' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getWarningAppearance", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getWarningAppearance.()Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			// Part of the Parcelable contract. The int comes straight from the Java
			// implementation, and nothing in managed code interprets it.
			return _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			// Key combining the Java method name with its JNI signature (a Parcel and an int,
			// returning void). It selects the cached method ID.
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				// The two arguments sit in a stack buffer, so the call allocates nothing on the
				// heap. The buffer only needs to outlive this single JNI call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null destination goes out as a zero handle, which Java sees as null. What
				// happens then is decided by the Java method.
				__args [0] = new JniArgumentValue ((dest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				// The flags enum crosses JNI as its underlying int value, so any combination of
				// flag bits is passed through unchanged.
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed Parcel wrapper reachable until after the JNI call. A
				// collection in the middle of the call could otherwise release the Java reference
				// behind the raw handle taken above.
				GC.KeepAlive (dest);
			}
		}

		[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder", DoNotGenerateAcw=true)]
		public sealed partial class Builder : global::Java.Lang.Object {

			/// <summary>
			/// JNI class handle of the nested Java Builder class, separate from the outer class_ref
			/// because each class has its own _members.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base class the Builder's own cache, so inherited calls resolve on the
			/// nested Java class and not on NativeTemplateAppearance.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Identifies the nested Java class to the base runtime, read from the same cache as
			/// ThresholdType.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Separate cache for the nested Java class. Its JNI name uses '$' to join the inner
			/// class to its outer class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder", typeof (Builder));

			/// <summary>
			/// Wrapping constructor that GetObject can use when a returned Java builder has no
			/// managed peer yet, as may happen in Build's callers or the With methods.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/constructor[@name='NativeTemplateAppearance.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base call starts with no Java object. If a handle is already set at this
				// point, the managed object is being attached to an existing Java instance, so
				// creating a second one is skipped.
				if (Handle != IntPtr.Zero)
					return;

				// First of two steps: allocates the Java object for the no-argument constructor
				// signature, passing the runtime managed type along with it.
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper must own the handle before the Java constructor runs.
				// TransferLocalRef lets it take over the local reference and release it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Second step: runs the Java no-argument constructor on the object just
				// registered. Swapping these steps would run it before the managed peer holds the
				// handle.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.Register ("build", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance Build ()
			{
				// Asks the Java builder for the finished appearance object and wraps it. The
				// return type is not marked nullable, but a null Java result would still come back
				// as null from GetObject.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance> (_members.InstanceMethods.InvokeAbstractObjectMethod ("build.()Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withAgeAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.TextAppearance']]"
			[global::Android.Runtime.Register ("withAgeAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithAgeAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? ageAppearance)
			{
				// The key pairs the Java method name with its signature: one TextAppearance
				// argument, returning the Java Builder. The same shape repeats in each With method
				// below, differing only in method name and parameter type.
				const string __id = "withAgeAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					// A one-slot stack buffer holds the single JNI argument for the duration of
					// the call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The parameter is nullable. Null is sent as a zero handle, which Java
					// receives as null, and the Java builder decides what that means.
					__args [0] = new JniArgumentValue ((ageAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ageAppearance).Handle);
					// Virtual JNI call on this builder. The local reference it returns is consumed
					// on the next line.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// Wraps the builder reference Java returns. GetObject can reuse an existing
					// managed peer for that Java object, so chained calls operate on whichever
					// builder Java hands back.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the argument's wrapper alive until the call finishes, so its Java
					// reference is not released while Java reads the raw handle.
					GC.KeepAlive (ageAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withBannerAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.BannerAppearance']]"
			[global::Android.Runtime.Register ("withBannerAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithBannerAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance? bannerAppearance)
			{
				// The only With method taking a BannerAppearance. Its key's parameter descriptor
				// must name that class.
				const string __id = "withBannerAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The cast to Java.Lang.Object exposes Handle. A null banner skips the cast
					// and sends a zero handle instead.
					__args [0] = new JniArgumentValue ((bannerAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bannerAppearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The finally block runs even if the JNI call throws, so the argument stays
					// reachable on both the success and failure paths.
					GC.KeepAlive (bannerAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withBodyAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.TextAppearance']]"
			[global::Android.Runtime.Register ("withBodyAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithBodyAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? bodyAppearance)
			{
				// TextAppearance setter whose key differs from WithAgeAppearance only by method
				// name.
				const string __id = "withBodyAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The raw handle is read here, so the wrapper must stay reachable until the
					// call returns, which the finally block guarantees.
					__args [0] = new JniArgumentValue ((bodyAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bodyAppearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (bodyAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withCallToActionAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.ButtonAppearance']]"
			[global::Android.Runtime.Register ("withCallToActionAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithCallToActionAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ButtonAppearance? appearance)
			{
				// The only setter taking a ButtonAppearance. Unlike the other With methods, its
				// parameter is named just appearance.
				const string __id = "withCallToActionAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/ButtonAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((appearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// The returned reference is a local one that the wrapper takes over. Holding
					// the raw __rm handle past this point would not be valid.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (appearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withDomainAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.TextAppearance']]"
			[global::Android.Runtime.Register ("withDomainAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithDomainAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? domainAppearance)
			{
				// TextAppearance setter with the same null and lifetime handling as the other text
				// setters.
				const string __id = "withDomainAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((domainAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) domainAppearance).Handle);
					// If Java returns null here, GetObject yields null, which matches the nullable
					// Builder return type and means a chained call would fail.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (domainAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withFaviconAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.ImageAppearance']]"
			[global::Android.Runtime.Register ("withFaviconAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithFaviconAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance? faviconAppearance)
			{
				// One of two setters taking an ImageAppearance. The other is WithImageAppearance
				// below.
				const string __id = "withFaviconAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((faviconAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) faviconAppearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// The wrap step here matches the other setters, differing only in which Java
					// method produced the reference.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (faviconAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withImageAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.ImageAppearance']]"
			[global::Android.Runtime.Register ("withImageAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithImageAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.ImageAppearance? imageAppearance)
			{
				// ImageAppearance setter. Its parameter descriptor matches WithFaviconAppearance,
				// but the method name differs, so the two use separate cached IDs.
				const string __id = "withImageAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/ImageAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((imageAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageAppearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The argument stays reachable until Java has used its handle, as in the other
					// setters.
					GC.KeepAlive (imageAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withRatingAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.RatingAppearance']]"
			[global::Android.Runtime.Register ("withRatingAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithRatingAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.RatingAppearance? ratingAppearance)
			{
				// The only setter taking a RatingAppearance. Its key must name that Java class in
				// the parameter descriptor.
				const string __id = "withRatingAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/RatingAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null rating is passed through as a Java null without any managed check.
					__args [0] = new JniArgumentValue ((ratingAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ratingAppearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (ratingAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withReviewCountAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.TextAppearance']]"
			[global::Android.Runtime.Register ("withReviewCountAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithReviewCountAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? reviewCountAppearance)
			{
				// TextAppearance setter keyed "withReviewCountAppearance". The key string is
				// looked up verbatim in the Builder's cache.
				const string __id = "withReviewCountAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((reviewCountAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reviewCountAppearance).Handle);
					// Each call performs one JNI transition. Calling the same setter twice simply
					// makes two Java calls, and the Java builder decides which value wins.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (reviewCountAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withSponsoredAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.TextAppearance']]"
			[global::Android.Runtime.Register ("withSponsoredAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithSponsoredAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? sponsoredAppearance)
			{
				// TextAppearance setter with the same argument layout as the other text setters.
				const string __id = "withSponsoredAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((sponsoredAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sponsoredAppearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The wrapper is kept alive past the JNI call for the same reason as in
					// WithWriteToParcel's counterpart, WriteToParcel.
					GC.KeepAlive (sponsoredAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withTitleAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.TextAppearance']]"
			[global::Android.Runtime.Register ("withTitleAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithTitleAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? titleAppearance)
			{
				// TextAppearance setter. Its key differs from the neighbouring setters only in the
				// method name.
				const string __id = "withTitleAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((titleAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) titleAppearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// The result is wrapped as a Builder, so the chain can continue with another
					// With call or end with Build.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (titleAppearance);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='NativeTemplateAppearance.Builder']/method[@name='withWarningAppearance' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.appearance.TextAppearance']]"
			[global::Android.Runtime.Register ("withWarningAppearance", "(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder? WithWarningAppearance (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.TextAppearance? warningAppearance)
			{
				// The last of seven setters taking a TextAppearance. Its key shape matches the
				// others.
				const string __id = "withWarningAppearance.(Lcom/yandex/mobile/ads/nativeads/template/appearance/TextAppearance;)Lcom/yandex/mobile/ads/nativeads/template/appearance/NativeTemplateAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null goes to Java as a zero handle. Otherwise the wrapper's current Java
					// handle is passed.
					__args [0] = new JniArgumentValue ((warningAppearance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) warningAppearance).Handle);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.NativeTemplateAppearance.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the warning appearance wrapper reachable until Java is done with the
					// handle read above.
					GC.KeepAlive (warningAppearance);
				}
			}
		}
	}
}
