/*
 * Exposes a Java view-binder class and its nested builder to C# through JNI, so managed code can
 * tell the native ad library which Android views display each part of a native ad. A caller
 * constructs a Builder around a NativeAdView, passes TextView, ImageView, MediaView or rating
 * views through the Set…View methods, then calls Build to obtain a NativeAdViewBinder wrapper.
 * Each call turns managed wrappers into raw JNI handles, invokes the Java method through the
 * static JniPeerMembers of its type, and wraps the returned local reference as a managed object.
 * Apart from a wrapping constructor and runtime plumbing, the outer class exposes no members of
 * its own.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads {
	/// <summary>
	/// DoNotGenerateAcw=true tells the build not to generate an Android Callable Wrapper, because
	/// the Java class named here already exists in the bound library and the managed type only
	/// wraps it.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/nativeads/NativeAdViewBinder", DoNotGenerateAcw=true)]
	public sealed class NativeAdViewBinder : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the Java class, taken from the cached peer members, so every access
		/// returns the same class reference and never looks the class up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the static member table of this type, so method and
		/// constructor lookups resolve against the Java class named in _members rather than a base
		/// class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Exposes the same cached class handle as class_ref to the base wrapper, keeping the
		/// runtime's notion of this type's Java class consistent with the one used for method
		/// lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass; it comes from the peer members, which were built
		/// with typeof(NativeAdViewBinder), so the two always describe the same pair.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wrapping constructor used when a Java object already exists, for example when
		/// Builder.Build hands back a reference through GetObject; the ownership flag decides
		/// whether this wrapper takes over the passed reference.
		/// </summary>
		internal NativeAdViewBinder (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// One table per type, created once when the type initializes; it caches the Java class and
		/// method IDs that the members above read, and the JNI name string must match the Java
		/// class exactly or lookups fail.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdViewBinder", typeof (NativeAdViewBinder));
		/// <summary>
		/// Separate wrapper for the nested Java class, whose JNI name uses the $ separator; it also
		/// skips wrapper generation because the Java type already exists.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("com/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Class handle for the nested Java type, read from the Builder's own _members, not
			/// from the outer class's table.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Routes the base class to the Builder's table so the setters and Build below resolve
			/// their method IDs on the nested Java class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same cached handle as the Builder's class_ref, supplied to the base wrapper.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type registered with the Builder's peer members; it stays aligned with
			/// ThresholdClass because both come from one table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used by GetObject to wrap the Builder reference each setter returns; the ownership
			/// flag passed there decides how the incoming reference is managed.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/constructor[@name='NativeAdViewBinder.Builder' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.NativeAdView']]"
			[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/yandex/mobile/ads/nativeads/NativeAdView;)V", "")]
			public unsafe Builder (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdView nativeAdView)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base was given IntPtr.Zero, so a non-zero handle here means a Java object is
				// already attached to this wrapper; creating another would leave two Java
				// builders, so the constructor stops.
				if (Handle != IntPtr.Zero)
					return;

				// The try/finally exists only so the KeepAlive below runs even when the Java
				// constructor throws.
				try {
					// One argument slot on the stack, matching the single parameter in the JNI
					// constructor signature; it lives only for the duration of this call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null view is passed as IntPtr.Zero, which reaches Java as null; otherwise
					// the wrapper's existing handle is copied without creating a new reference, so
					// nothing has to be deleted afterward.
					__args [0] = new JniArgumentValue ((nativeAdView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) nativeAdView).Handle);
					// The signature string selects the one-argument Java constructor; passing
					// GetType() lets the runtime create the instance for the actual managed type,
					// which for this sealed class is always Builder.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/yandex/mobile/ads/nativeads/NativeAdView;)V", GetType (), __args);
					// Binds the new Java object to this wrapper before finishing construction;
					// TransferLocalRef lets the wrapper take over the local reference that
					// StartCreateInstance returned.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes construction with the same signature and arguments, after the
					// handle is set so the runtime sees a wrapper that already owns its Java
					// object.
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/yandex/mobile/ads/nativeads/NativeAdView;)V", this, __args);
				} finally {
					// Keeps the NativeAdView wrapper reachable until the native call returns, so
					// it cannot be collected and release the Java reference whose raw handle was
					// copied into the argument slot.
					global::System.GC.KeepAlive (nativeAdView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.RegisterAttribute ("build", "()Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder? Build ()
			{
				// The ID is the Java method name joined to its JNI signature with a dot; the peer
				// members cache the method ID under this key, and a mismatch with the Java class
				// fails at lookup time.
				const string __id = "build.()Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;";
				// Build takes no parameters, so null is passed for the arguments; the call is
				// dispatched virtually on the Java object behind this Builder.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef makes the wrapper take ownership of the returned local
				// reference; a zero handle, meaning Java returned null, yields null, which is why
				// the return type is nullable.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setAgeView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setAgeView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetAgeView (global::Android.Widget.TextView? ageView)
			{
				// Key for the Java setter that takes a TextView; every setter below follows the
				// same pattern and differs only in this key and the parameter type.
				const string __id = "setAgeView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passing null sends Java a null reference, so whether clearing a view is
					// allowed depends on the Java setter, not on this wrapper.
					__args [0] = new JniArgumentValue ((ageView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ageView).Handle);
					// Virtual invocation on this Builder's Java object with the one prepared
					// argument; any Java exception thrown by the setter propagates out of this
					// call.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// The Java return value is wrapped as a Builder so calls can be chained; the
					// result is nullable because a zero handle from Java produces null.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs after the JNI call in every case, so the TextView wrapper outlives the
					// raw handle copied into the argument slot.
					global::System.GC.KeepAlive (ageView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setBodyView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setBodyView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetBodyView (global::Android.Widget.TextView? bodyView)
			{
				// Same shape as SetAgeView; only the method key differs, and it must match the
				// Java setter's name and signature exactly.
				const string __id = "setBodyView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The existing handle is borrowed rather than duplicated, so no local
					// reference needs deleting afterward.
					__args [0] = new JniArgumentValue ((bodyView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bodyView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// Wrapping the returned reference with TransferLocalRef means each chained
					// call releases its local reference through the wrapper instead of leaking one
					// per setter.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (bodyView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setCallToActionView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setCallToActionView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetCallToActionView (global::Android.Widget.TextView? callToActionView)
			{
				// Key for the TextView setter that binds the call-to-action element; the JNI
				// return type in the key is the nested Builder, written with the $ separator.
				const string __id = "setCallToActionView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null argument becomes IntPtr.Zero rather than throwing in managed code.
					__args [0] = new JniArgumentValue ((callToActionView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callToActionView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (callToActionView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setDomainView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setDomainView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetDomainView (global::Android.Widget.TextView? domainView)
			{
				// Another TextView setter; the argument and return handling match the setters
				// above.
				const string __id = "setDomainView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((domainView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) domainView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (domainView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setFaviconView' and count(parameter)=1 and parameter[1][@type='android.widget.ImageView']]"
			[global::Android.Runtime.RegisterAttribute ("setFaviconView", "(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetFaviconView (global::Android.Widget.ImageView? faviconView)
			{
				// This setter's JNI signature takes an ImageView, so the C# parameter is ImageView
				// and the handle passed is that view's own reference.
				const string __id = "setFaviconView.(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Casting to Java.Lang.Object reads the wrapper's Handle without creating a
					// new JNI reference.
					__args [0] = new JniArgumentValue ((faviconView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) faviconView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (faviconView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setFeedbackView' and count(parameter)=1 and parameter[1][@type='android.widget.ImageView']]"
			[global::Android.Runtime.RegisterAttribute ("setFeedbackView", "(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetFeedbackView (global::Android.Widget.ImageView? feedbackView)
			{
				// ImageView setter with the same marshalling as SetFaviconView; only the key
				// differs.
				const string __id = "setFeedbackView.(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((feedbackView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) feedbackView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (feedbackView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setIconView' and count(parameter)=1 and parameter[1][@type='android.widget.ImageView']]"
			[global::Android.Runtime.RegisterAttribute ("setIconView", "(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetIconView (global::Android.Widget.ImageView? iconView)
			{
				// ImageView setter; the Java method receives the view's existing reference, kept
				// valid by the KeepAlive in the finally block.
				const string __id = "setIconView.(Landroid/widget/ImageView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((iconView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) iconView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (iconView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setMediaView' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.MediaView']]"
			[global::Android.Runtime.RegisterAttribute ("setMediaView", "(Lcom/yandex/mobile/ads/nativeads/MediaView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetMediaView (global::Com.Yandex.Mobile.Ads.Nativeads.MediaView? mediaView)
			{
				// The only setter whose parameter is the library's own MediaView type; its JNI
				// signature names that class instead of an Android widget.
				const string __id = "setMediaView.(Lcom/yandex/mobile/ads/nativeads/MediaView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// MediaView is a Java-backed wrapper, so its handle is passed directly, just
					// like the Android widget parameters.
					__args [0] = new JniArgumentValue ((mediaView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mediaView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (mediaView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setPriceView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setPriceView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetPriceView (global::Android.Widget.TextView? priceView)
			{
				// TextView setter; marshalling and return handling are identical to the other
				// TextView setters.
				const string __id = "setPriceView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((priceView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) priceView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (priceView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setRatingView' and count(parameter)=1 and parameter[1][@type='T']]"
			[global::Android.Runtime.RegisterAttribute ("setRatingView", "(Landroid/view/View;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			[global::Java.Interop.JavaTypeParameters (new string [] {"T extends android.view.View & com.yandex.mobile.ads.nativeads.Rating"})]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetRatingView (global::Java.Lang.Object? ratingView)
			{
				// The Java parameter is a generic T bounded by both View and Rating, which C#
				// cannot express, so the JNI signature erases it to View and the C# parameter is
				// Java.Lang.Object; the caller must pass an object that is a View implementing
				// Rating.
				const string __id = "setRatingView.(Landroid/view/View;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				// Unlike the other setters, this one makes a fresh local JNI reference from the
				// object, with zero for null, which is why it must be deleted below.
				var native_ratingView = JNIEnv.ToLocalJniHandle (ratingView);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The new local reference is the argument; it stays valid until it is deleted
					// in the finally block, after the call has returned.
					__args [0] = new JniArgumentValue (native_ratingView);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the local reference created above so repeated calls do not fill the
					// JNI local reference table; it runs even when the Java call throws.
					JNIEnv.DeleteLocalRef (native_ratingView);
					// Kept after the delete so the managed wrapper stays alive for the whole span
					// during which its reference was in use.
					global::System.GC.KeepAlive (ratingView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setReviewCountView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setReviewCountView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetReviewCountView (global::Android.Widget.TextView? reviewCountView)
			{
				// TextView setter with the standard pattern; the borrowed handle needs no cleanup
				// beyond KeepAlive.
				const string __id = "setReviewCountView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((reviewCountView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reviewCountView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (reviewCountView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setSponsoredView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setSponsoredView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetSponsoredView (global::Android.Widget.TextView? sponsoredView)
			{
				// TextView setter; as with the others, its result wraps whatever Builder the Java
				// method returns.
				const string __id = "setSponsoredView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((sponsoredView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sponsoredView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (sponsoredView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setTitleView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setTitleView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetTitleView (global::Android.Widget.TextView? titleView)
			{
				// TextView setter; the parameter's null check maps a missing view to a Java null
				// argument.
				const string __id = "setTitleView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((titleView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) titleView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (titleView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdViewBinder.Builder']/method[@name='setWarningView' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
			[global::Android.Runtime.RegisterAttribute ("setWarningView", "(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;", "")]
			public unsafe global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder? SetWarningView (global::Android.Widget.TextView? warningView)
			{
				// Last TextView setter; a wrong key here would surface only when the method ID is
				// first looked up.
				const string __id = "setWarningView.(Landroid/widget/TextView;)Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((warningView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) warningView).Handle);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (warningView);
				}
			}

			/// <summary>
			/// Distinct from the outer class's _members: it is keyed to the nested Java class, and
			/// all Builder members above resolve their class handle and method IDs through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdViewBinder$Builder", typeof (Builder));
		}
	}
}
