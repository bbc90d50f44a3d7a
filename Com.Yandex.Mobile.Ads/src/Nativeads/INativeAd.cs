/*
 * Lets managed code call a Java object that implements the NativeAd interface through JNI, and
 * lets Java call back into a managed implementation of it. The constructor checks that the
 * handle's object implements the interface. It then keeps a global reference to that object's
 * runtime class. Each outgoing member uses that class to look up a method ID once, caches it, and
 * then invokes the method on Handle. Incoming calls arrive at the static n_ methods, which the
 * Get...Handler methods wrap in delegates they build once and cache; each finds the managed peer
 * and forwards to the matching interface member. Dispose releases the class reference before the
 * base object is disposed.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/interface[@name='NativeAd']"
	[Register ("com/yandex/mobile/ads/nativeads/NativeAd", DoNotGenerateAcw=true)]
	internal class INativeAdInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd {
		/// <summary>
		/// Peer metadata for the Java interface type, shared by every instance of this invoker;
		/// java_class_ref, JniPeerMembers and ThresholdType all read from this one object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAd", typeof (INativeAdInvoker));

		/// <summary>
		/// Global reference to the concrete runtime class of the wrapped object, which may be a
		/// class implementing the interface rather than the interface itself. The constructor sets
		/// it and Dispose releases it. Every method-ID lookup below uses it, so it must stay valid
		/// for as long as the invoker is used.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// The interface class itself, used only by Validate's instance-of check, as opposed to
		/// class_ref, which is the object's concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Hands class_ref and the managed peer type to the Java.Lang.Object base, which reads
		/// these two overrides.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed peer for a raw handle; transfer states whether this call takes over
		/// the reference passed in or leaves it with the caller.
		/// </summary>
		public static global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument, so a handle whose object does not implement
		/// the interface is rejected with InvalidCastException before any peer exists. The message
		/// names the object's actual Java class next to the expected interface name.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.nativeads.NativeAd"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes the field, so a second Dispose skips the
		/// delete, then lets the base release the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The handle is checked by Validate first, and the base constructor then owns or borrows
		/// it as transfer says.
		/// </summary>
		public INativeAdInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid within the current JNI
			// frame. It is therefore promoted to a global reference, and the local one is freed
			// straight away so local references do not pile up.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached callback delegate, null until the first call to GetGetAdAssetsHandler; each cb_
		/// field below follows the same pattern for its own member.
		/// </summary>
		static Delegate? cb_getAdAssets;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate around n_GetAdAssets on the first call and returns the same instance
		/// on later calls.
		/// </summary>
		static Delegate GetGetAdAssetsHandler ()
		{
			if (cb_getAdAssets == null)
				cb_getAdAssets = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L)n_GetAdAssets);
			return cb_getAdAssets;
		}

		/// <summary>
		/// Entry point for a Java call on a managed implementation. The peer is looked up with
		/// DoNotTransfer because the Java caller still owns native__this. The resulting assets
		/// object is returned to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetAdAssets (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AdAssets);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache, zero until the first AdAssets read; the ID is resolved against
		/// class_ref, so it belongs to this object's class.
		/// </summary>
		IntPtr id_getAdAssets;
		public global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdAssets AdAssets {
			get {
				// The signature string must match the Java method exactly (no arguments, returns
				// NativeAdAssets); otherwise the lookup fails at run time.
				if (id_getAdAssets == IntPtr.Zero)
					id_getAdAssets = JNIEnv.GetMethodID (class_ref, "getAdAssets", "()Lcom/yandex/mobile/ads/nativeads/NativeAdAssets;");
				// CallObjectMethod yields a local reference, and TransferLocalRef makes the
				// returned wrapper its owner, so nothing here deletes it.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdAssets> (JNIEnv.CallObjectMethod (Handle, id_getAdAssets), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getAdType;
#pragma warning disable 0169
		static Delegate GetGetAdTypeHandler ()
		{
			if (cb_getAdType == null)
				cb_getAdType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L)n_GetAdType);
			return cb_getAdType;
		}

		static IntPtr n_GetAdType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AdType);
		}
#pragma warning restore 0169

		IntPtr id_getAdType;
		/// <summary>
		/// Same lookup-then-call pattern as AdAssets, with NativeAdType as the declared return
		/// class in the signature.
		/// </summary>
		public global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdType AdType {
			get {
				if (id_getAdType == IntPtr.Zero)
					id_getAdType = JNIEnv.GetMethodID (class_ref, "getAdType", "()Lcom/yandex/mobile/ads/nativeads/NativeAdType;");
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdType> (JNIEnv.CallObjectMethod (Handle, id_getAdType), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getInfo;
#pragma warning disable 0169
		static Delegate GetGetInfoHandler ()
		{
			if (cb_getInfo == null)
				cb_getInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L)n_GetInfo);
			return cb_getInfo;
		}

		static IntPtr n_GetInfo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed Info string into a new Java string, whose local reference is
			// handed back to the Java caller.
			return JNIEnv.NewString (__this.Info);
		}
#pragma warning restore 0169

		IntPtr id_getInfo;
		public string Info {
			get {
				if (id_getInfo == IntPtr.Zero)
					id_getInfo = JNIEnv.GetMethodID (class_ref, "getInfo", "()Ljava/lang/String;");
				// GetString turns the returned java.lang.String into a managed string and, with
				// TransferLocalRef, takes over the local reference so it is released afterwards.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getInfo), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_addImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_;
#pragma warning disable 0169
		static Delegate GetAddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_Handler ()
		{
			if (cb_addImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ == null)
				cb_addImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V)n_AddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_);
			return cb_addImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_;
		}

		/// <summary>
		/// The listener argument is also owned by the Java caller, hence DoNotTransfer for both
		/// handles; a null argument arrives as a null p0 and is forwarded as is.
		/// </summary>
		static void n_AddImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddImageLoadingListener (p0!);
		}
#pragma warning restore 0169

		IntPtr id_addImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_;
		/// <summary>
		/// Packs the listener into a one-slot JValue array on the stack. A null listener becomes a
		/// zero handle, which Java sees as null. A non-null one is cast to Java.Lang.Object to
		/// reach its Handle, so it must be a Java-backed object.
		/// </summary>
		public unsafe void AddImageLoadingListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? p0)
		{
			if (id_addImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ == IntPtr.Zero)
				id_addImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ = JNIEnv.GetMethodID (class_ref, "addImageLoadingListener", "(Lcom/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_addImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_, __args);
		}

		static Delegate? cb_bindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_;
#pragma warning disable 0169
		static Delegate GetBindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_Handler ()
		{
			if (cb_bindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_ == null)
				cb_bindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V)n_BindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_);
			return cb_bindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_;
		}

		static void n_BindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder? p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BindNativeAd (p0!);
		}
#pragma warning restore 0169

		IntPtr id_bindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_;
		/// <summary>
		/// Marshals the binder exactly as AddImageLoadingListener marshals its listener: null
		/// becomes a zero handle, otherwise the binder's own Handle is sent.
		/// </summary>
		public unsafe void BindNativeAd (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdViewBinder? p0)
		{
			if (id_bindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_ == IntPtr.Zero)
				id_bindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_ = JNIEnv.GetMethodID (class_ref, "bindNativeAd", "(Lcom/yandex/mobile/ads/nativeads/NativeAdViewBinder;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_bindNativeAd_Lcom_yandex_mobile_ads_nativeads_NativeAdViewBinder_, __args);
		}

		static Delegate? cb_loadImages;
#pragma warning disable 0169
		static Delegate GetLoadImagesHandler ()
		{
			if (cb_loadImages == null)
				cb_loadImages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V)n_LoadImages);
			return cb_loadImages;
		}

		static void n_LoadImages (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.LoadImages ();
		}
#pragma warning restore 0169

		IntPtr id_loadImages;
		/// <summary>
		/// Takes no arguments, so the call is made without an argument array.
		/// </summary>
		public void LoadImages ()
		{
			if (id_loadImages == IntPtr.Zero)
				id_loadImages = JNIEnv.GetMethodID (class_ref, "loadImages", "()V");
			JNIEnv.CallVoidMethod (Handle, id_loadImages);
		}

		static Delegate? cb_removeImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_;
#pragma warning disable 0169
		static Delegate GetRemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_Handler ()
		{
			if (cb_removeImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ == null)
				cb_removeImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V)n_RemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_);
			return cb_removeImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_;
		}

		static void n_RemoveImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveImageLoadingListener (p0!);
		}
#pragma warning restore 0169

		IntPtr id_removeImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_;
		/// <summary>
		/// Mirror of AddImageLoadingListener using the removeImageLoadingListener method ID and the
		/// same one-argument marshalling.
		/// </summary>
		public unsafe void RemoveImageLoadingListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdImageLoadingListener? p0)
		{
			if (id_removeImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ == IntPtr.Zero)
				id_removeImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_ = JNIEnv.GetMethodID (class_ref, "removeImageLoadingListener", "(Lcom/yandex/mobile/ads/nativeads/NativeAdImageLoadingListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_removeImageLoadingListener_Lcom_yandex_mobile_ads_nativeads_NativeAdImageLoadingListener_, __args);
		}

		static Delegate? cb_setNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_;
#pragma warning disable 0169
		static Delegate GetSetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_Handler ()
		{
			if (cb_setNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_ == null)
				cb_setNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V)n_SetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_);
			return cb_setNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_;
		}

		static void n_SetNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetNativeAdEventListener (p0!);
		}
#pragma warning restore 0169

		IntPtr id_setNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_;
		/// <summary>
		/// Sends the event listener, or a Java null when p0 is null, to setNativeAdEventListener.
		/// </summary>
		public unsafe void SetNativeAdEventListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdEventListener? p0)
		{
			if (id_setNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_ == IntPtr.Zero)
				id_setNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_ = JNIEnv.GetMethodID (class_ref, "setNativeAdEventListener", "(Lcom/yandex/mobile/ads/nativeads/NativeAdEventListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setNativeAdEventListener_Lcom_yandex_mobile_ads_nativeads_NativeAdEventListener_, __args);
		}

	}

}
