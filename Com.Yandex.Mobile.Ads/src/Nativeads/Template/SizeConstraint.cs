/*
 * Wraps a Java Parcelable size constraint for .NET through JNI, together with its nested Java enum
 * of constraint kinds; the constraint pairs a kind with a float value. A caller picks a kind from
 * the static SizeConstraintType properties or from ValueOf, then passes it with a value to the
 * constructor, which creates the Java object. Both parts are read back later through Value and
 * GetSizeConstraintType. Each wrapper keeps a static JniPeerMembers table keyed by its JNI class
 * name, and every call names its Java member by a name-plus-signature id resolved through that
 * table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads.Template {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/SizeConstraint", DoNotGenerateAcw=true)]
	public sealed partial class SizeConstraint : global::Java.Lang.Object, global::Android.OS.IParcelable {

		/// <summary>
		/// Reads the Java static CREATOR field on each access. Android's Parcelable machinery uses
		/// it to rebuild a SizeConstraint from a Parcel.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator? Creator => global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);

		/// <summary>
		/// Member table for the outer Java class. The constructor, Value, GetSizeConstraintType and
		/// the Parcelable methods all resolve through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/SizeConstraint", typeof (SizeConstraint));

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
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java SizeConstraint that already exists, taking over or borrowing the reference
		/// as transfer says.
		/// </summary>
		internal SizeConstraint (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']/constructor[@name='SizeConstraint' and count(parameter)=2 and parameter[1][@type='com.yandex.mobile.ads.nativeads.template.SizeConstraint.SizeConstraintType'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;F)V", "")]
		public unsafe SizeConstraint (global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType sizeConstraintType, float value)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object was created from the Java side,
			// so no second one is made.
			if (Handle != IntPtr.Zero)
				return;

			// sizeConstraintType goes as its Java handle, or as IntPtr.Zero when null, and value
			// goes as a Java float. The same __args array goes to both StartCreateInstance and
			// FinishCreateInstance, because construction is split across those two steps; for
			// example, (FixedRatio, 1.5f) reaches Java as that constant and 1.5.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (sizeConstraintType == null ? IntPtr.Zero : ((global::Java.Lang.Object) sizeConstraintType).Handle);
				__args [1] = new JniArgumentValue (value);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;F)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;F)V", this, __args);
			} finally {
				// Keeps the enum wrapper reachable until the Java constructor has used its handle.
				global::System.GC.KeepAlive (sizeConstraintType);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']/class[@name='SizeConstraint.SizeConstraintType']"
		[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType", DoNotGenerateAcw=true)]
		public sealed partial class SizeConstraintType : global::Java.Lang.Enum {

			/// <summary>
			/// Each constant property reads its Java static field on every access and wraps it.
			/// Java enum constants are singletons, so repeated reads refer to the same Java object.
			/// </summary>
			[global::Android.Runtime.Register ("FIXED")]
			public static global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType Fixed {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType> (_members.StaticFields.GetObjectValue ("FIXED.Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("FIXED_RATIO")]
			public static global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType FixedRatio {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType> (_members.StaticFields.GetObjectValue ("FIXED_RATIO.Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("PREFERRED_RATIO")]
			public static global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType PreferredRatio {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType> (_members.StaticFields.GetObjectValue ("PREFERRED_RATIO.Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Member table for the nested Java enum. The constants, ValueOf and Values resolve
			/// through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType", typeof (SizeConstraintType));

			/// <summary>
			/// Hides the outer class_ref so the enum reports its own JNI class handle.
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
			/// Used when Java hands back an enum reference that must be wrapped, as in the constant
			/// getters.
			/// </summary>
			internal SizeConstraintType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']/class[@name='SizeConstraint.SizeConstraintType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;", "")]
			public static unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType? ValueOf (string? name)
			{
				// Copies the managed string into a new Java string local reference. The finally
				// block deletes it even if valueOf throws, so the reference is never leaked.
				IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// A Java enum's valueOf matches the exact constant name, so
					// ValueOf("FIXED_RATIO") yields the same constant as FixedRatio. A name with
					// no match makes Java throw.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']/class[@name='SizeConstraint.SizeConstraintType']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;", "")]
			public static unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType? [] Values ()
			{
				// Static call with no arguments. Java's values() returns a new array of the enum's
				// constants in declaration order.
				const string __id = "values.()[Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray copies the Java array into a managed array of wrappers and takes over
				// the array's local reference.
				return (global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType));
			}

		}
		/// <summary>
		/// Each read calls the Java getValue. The float comes back through
		/// InvokeAbstractSingleMethod, and nothing is cached.
		/// </summary>
		public unsafe float Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']/method[@name='getValue' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getValue", "()F", "")]
			get {
				const string __id = "getValue.()F";
			
				try {
					return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			// Parcelable contract method; the bitmask comes straight from the Java implementation.
			const string __id = "describeContents.()I";
		
			try {
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']/method[@name='getSizeConstraintType' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getSizeConstraintType", "()Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;", "")]
		public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType? GetSizeConstraintType ()
		{
			// Returns the kind held by the Java object, wrapped with GetObject. Because enum
			// constants are singletons, it refers to the same Java object as the matching static
			// property.
			const string __id = "getSizeConstraintType.()Lcom/yandex/mobile/ads/nativeads/template/SizeConstraint$SizeConstraintType;";
		
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.Template.SizeConstraint.SizeConstraintType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads.template']/class[@name='SizeConstraint']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			// Same Parcel-and-int signature as in BannerAppearance, so flags is cast to int and
			// the void invoke is used.
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null dest reaches Java as a null reference through IntPtr.Zero.
				__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps dest alive until writeToParcel has returned.
				global::System.GC.KeepAlive (dest);
			}
		}

	}
}
