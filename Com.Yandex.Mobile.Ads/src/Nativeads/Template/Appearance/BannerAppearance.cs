/*
 * Wraps a Java Parcelable object that describes how a native ad banner looks, together with its
 * nested Builder, so .NET code can use it through JNI. A caller creates a Builder, chains setters
 * for background color, border color, border width, content padding and image margins, and then
 * calls Build to get a BannerAppearance. The properties of that BannerAppearance query the Java
 * object's getters on every read. Every getter, setter and Parcelable method finds its Java member
 * through a shared static JniPeerMembers table, using an id made of the name plus the JNI
 * signature. Arguments are packed into a JniArgumentValue array on the stack, and returned
 * references are wrapped with GetObject.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance", DoNotGenerateAcw=true)]
	public sealed partial class BannerAppearance : global::Java.Lang.Object, global::Android.OS.IParcelable {

		/// <summary>
		/// Reads the Java static CREATOR field on every access and wraps it. Android's Parcelable
		/// convention uses this creator to rebuild a BannerAppearance from a Parcel, so it must
		/// stay registered under that exact field name and descriptor.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator? Creator => global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);

		/// <summary>
		/// Member lookup table for the Java class named by this JNI path. Every property and method
		/// of the outer class resolves its Java member through it by id, so the path must match the
		/// Java class exactly or those lookups fail.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance", typeof (BannerAppearance));

		/// <summary>
		/// JNI class handle, taken from the peer type held in _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the Java.Lang.Object base at this type's own member table rather than a base one.
		/// Builder overrides it the same way with its own table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
		/// binds. The runtime compares them with an object's actual type when it dispatches calls.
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
		/// Wraps a Java object that already exists, such as the one Builder.Build returns. The
		/// transfer argument says whether this wrapper takes over the given JNI reference or only
		/// borrows it.
		/// </summary>
		internal BannerAppearance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/class[@name='BannerAppearance.Builder']"
		[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder", DoNotGenerateAcw=true)]
		public sealed partial class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Builder has its own member table. Its JNI name uses $ because Java names nested
			/// classes as Outer$Inner. All Builder calls resolve through this table, not through
			/// the outer class's table.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder", typeof (global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder));

			/// <summary>
			/// The new modifier hides the outer class_ref, so Builder reports its own JNI class
			/// handle.
			/// </summary>
			internal static new IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Builder, for example the reference a setter returns.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/class[@name='BannerAppearance.Builder']/constructor[@name='BannerAppearance.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// If construction started on the Java side, the handle is already set and the Java
				// object exists, so the constructor returns without creating a second one.
				if (Handle != IntPtr.Zero)
					return;

				// StartCreateInstance creates the Java object for the no-argument signature ()V.
				// SetHandle then binds its local reference to this wrapper, and
				// FinishCreateInstance completes construction. Finish must run after SetHandle
				// because it acts on this.
				try {
					var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/class[@name='BannerAppearance.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.Register ("build", "()Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance? Build ()
			{
				// The id joins the Java method name with its JNI signature: no arguments,
				// returning BannerAppearance. Build ends the chain of Builder calls.
				const string __id = "build.()Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance;";
			
				try {
					// The returned local reference goes to GetObject with TransferLocalRef, so the
					// new wrapper owns it. The result is typed as nullable.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/class[@name='BannerAppearance.Builder']/method[@name='setBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setBackgroundColor", "(I)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder? SetBackgroundColor (int backgroundColor)
			{
				// Signature (I) takes one Java int and returns the Builder, which lets calls
				// chain, as in new Builder().SetBackgroundColor(c).SetBorderWidth(2f).Build().
				const string __id = "setBackgroundColor.(I)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;";
				try {
					// A one-slot argument array on the stack that lives only for this call.
					// Writing through this pointer is why the method is unsafe.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (backgroundColor);
					// Dispatches the Java setter on this Builder's handle with the packed int.
					var __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// Wraps whatever Builder reference Java returns. A chained call continues on
					// that wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/class[@name='BannerAppearance.Builder']/method[@name='setBorderColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("setBorderColor", "(I)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder? SetBorderColor (int borderColor)
			{
				// Same one-int pattern as SetBackgroundColor, for the border color.
				const string __id = "setBorderColor.(I)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (borderColor);
					var __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/class[@name='BannerAppearance.Builder']/method[@name='setBorderWidth' and count(parameter)=1 and parameter[1][@type='float']]"
			[global::Android.Runtime.Register ("setBorderWidth", "(F)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder? SetBorderWidth (float borderWidth)
			{
				// (F) marks a Java float, so borderWidth passes through as single precision
				// unchanged; for example, 1.5f arrives as 1.5.
				const string __id = "setBorderWidth.(F)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (borderWidth);
					var __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/class[@name='BannerAppearance.Builder']/method[@name='setContentPadding' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.HorizontalOffset']]"
			[global::Android.Runtime.Register ("setContentPadding", "(Lcom/yandex/mobile/ads/nativeads/template/HorizontalOffset;)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder? SetContentPadding (global::Com.Yandex.Mobile.Ads.Nativeads.Template.HorizontalOffset? contentPadding)
			{
				// Takes an object argument, so the HorizontalOffset's Java handle is passed
				// instead of a value.
				const string __id = "setContentPadding.(Lcom/yandex/mobile/ads/nativeads/template/HorizontalOffset;)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null contentPadding becomes IntPtr.Zero, which reaches Java as a null
					// reference.
					__args [0] = new JniArgumentValue (contentPadding == null ? IntPtr.Zero : ((global::Java.Lang.Object) contentPadding).Handle);
					var __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps contentPadding reachable until the Java call has returned. Without it,
					// its finalizer could release the Java object while the handle in __args is
					// still in use.
					global::System.GC.KeepAlive (contentPadding);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/class[@name='BannerAppearance.Builder']/method[@name='setImageMargins' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.HorizontalOffset']]"
			[global::Android.Runtime.Register ("setImageMargins", "(Lcom/yandex/mobile/ads/nativeads/template/HorizontalOffset;)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder? SetImageMargins (global::Com.Yandex.Mobile.Ads.Nativeads.Template.HorizontalOffset? imageMargins)
			{
				// Same object-argument pattern as SetContentPadding, here for the image margins.
				const string __id = "setImageMargins.(Lcom/yandex/mobile/ads/nativeads/template/HorizontalOffset;)Lcom/yandex/mobile/ads/nativeads/template/appearance/BannerAppearance$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (imageMargins == null ? IntPtr.Zero : ((global::Java.Lang.Object) imageMargins).Handle);
					var __r = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.Appearance.BannerAppearance.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps imageMargins alive until the JNI call is done, for the same reason as
					// in SetContentPadding.
					global::System.GC.KeepAlive (imageMargins);
				}
			}

		}
		/// <summary>
		/// Read-only property. Each read calls the Java getBackgroundColor through JNI, and no
		/// value is cached on the managed side.
		/// </summary>
		public unsafe int BackgroundColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/method[@name='getBackgroundColor' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBackgroundColor", "()I", "")]
			get {
				const string __id = "getBackgroundColor.()I";
			
				try {
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same uncached Java-int getter pattern as BackgroundColor.
		/// </summary>
		public unsafe int BorderColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/method[@name='getBorderColor' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBorderColor", "()I", "")]
			get {
				const string __id = "getBorderColor.()I";
			
				try {
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// The float result is read with InvokeAbstractSingleMethod because a Java float maps to
		/// System.Single.
		/// </summary>
		public unsafe float BorderWidth {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/method[@name='getBorderWidth' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBorderWidth", "()F", "")]
			get {
				const string __id = "getBorderWidth.()F";
			
				try {
					return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Each read calls Java and wraps the returned reference, taking over its local reference.
		/// The result is typed as nullable.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.HorizontalOffset? ContentPadding {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/method[@name='getContentPadding' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getContentPadding", "()Lcom/yandex/mobile/ads/nativeads/template/HorizontalOffset;", "")]
			get {
				const string __id = "getContentPadding.()Lcom/yandex/mobile/ads/nativeads/template/HorizontalOffset;";
			
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.HorizontalOffset> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same pattern as ContentPadding, reading the image margins from the Java object.
		/// </summary>
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.HorizontalOffset? ImageMargins {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/method[@name='getImageMargins' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getImageMargins", "()Lcom/yandex/mobile/ads/nativeads/template/HorizontalOffset;", "")]
			get {
				const string __id = "getImageMargins.()Lcom/yandex/mobile/ads/nativeads/template/HorizontalOffset;";
			
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.HorizontalOffset> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			// Part of the Android Parcelable contract; the returned bitmask comes from the Java
			// implementation.
			const string __id = "describeContents.()I";
		
			try {
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template.appearance']/class[@name='BannerAppearance']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			// Signature (Landroid/os/Parcel;I)V takes a Parcel and an int and returns nothing. So
			// flags is cast to its int value, and the void invoke is used.
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null dest is passed to Java as IntPtr.Zero, a null reference.
				__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps dest alive until writeToParcel has finished with its handle.
				global::System.GC.KeepAlive (dest);
			}
		}

	}
}
