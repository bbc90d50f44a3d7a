/*
 * Wraps a Java RelativeLayout subclass so that managed code can create a banner view, set its ad
 * unit and size, load and destroy ads, and read its video controller. Every managed call looks up
 * a Java method by name and signature through the shared _members table and invokes it virtually
 * on the Java peer. Each virtual member is paired with a static n_ callback and a lazily cached
 * delegate, so a Java-side call on a managed subclass is routed back to the overriding C# member.
 * The six events share one listener implementor, held weakly. Adding the first handler installs
 * the implementor through SetBannerAdEventListener, and removing the last handler clears it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Banner {
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/banner/g", DoNotGenerateAcw=true)]
	public abstract class BannerAdView2 : global::Android.Widget.RelativeLayout {

		/// <summary>
		/// The peer table is keyed by the Java class name and this managed type. Every __id string
		/// below must match a method on that Java class exactly, or the lookup fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/banner/g", typeof (BannerAdView2));

		/// <summary>
		/// This is the raw JNI class handle, read from the same peer table that the member lookups
		/// use.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// This constructor wraps an existing Java object instead of creating one. Ownership of the
		/// handle follows the transfer argument.
		/// </summary>
		protected BannerAdView2 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe BannerAdView2 (global::Android.Content.Context? context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;)V";

			// A non-zero handle here means the runtime is activating this managed object for a
			// Java object that already exists. Creating a second Java instance must be skipped in
			// that case.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// StartCreateInstance builds the Java object for this instance's runtime type, so
				// a managed subclass gets its own Java class. SetHandle then takes over the
				// returned local reference, and FinishCreateInstance runs the Java constructor
				// with the same arguments. The handle is set before the constructor runs so that
				// any callbacks made during construction can find this managed object.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only context's raw handle went to Java, so the managed object must stay
				// reachable until the call returns.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// These are the same creation steps as in the one-argument constructor. A null attrs is
		/// passed to Java as a null reference.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe BannerAdView2 (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Both arguments are kept reachable because only their handles were passed to
				// Java.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe BannerAdView2 (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs, int defStyle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The signature adds an int, so defStyle is passed by value with no handle to keep
			// alive.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				__args [2] = new JniArgumentValue (defStyle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

		/// <summary>
		/// The delegate is built on first use and cached, so every later Java-to-managed call
		/// reuses it.
		/// </summary>
		static Delegate? cb_getAdSize;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method through the handler name in the Register attribute on the
		/// AdSize getter, and calls it when it binds the Java method to managed code.
		/// </summary>
		static Delegate GetGetAdSizeHandler ()
		{
			if (cb_getAdSize == null)
				cb_getAdSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdSize);
			return cb_getAdSize;
		}

		/// <summary>
		/// Java calls to getAdSize on a managed subclass arrive here. The code finds the managed
		/// object for the Java this without taking ownership, reads the possibly overridden AdSize,
		/// and returns it to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetAdSize (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BannerAdView2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AdSize);
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter is protected, so it is reachable only from subclasses, but it is still
		/// virtual so that an override answers Java callers through n_GetAdSize.
		/// </summary>
		protected virtual unsafe AdSize? AdSize {
			[global::Android.Runtime.Register ("getAdSize", "()Lcom/yandex/mobile/ads/banner/AdSize;", "GetGetAdSizeHandler")]
			get {
				const string __id = "getAdSize.()Lcom/yandex/mobile/ads/banner/AdSize;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper object, so
				// the caller does not release it.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getVideoController;
#pragma warning disable 0169
		/// <summary>
		/// The pattern is the same as for getAdSize: the delegate is created once, and the handler
		/// name is referenced from the VideoController getter's Register attribute.
		/// </summary>
		static Delegate GetGetVideoControllerHandler ()
		{
			if (cb_getVideoController == null)
				cb_getVideoController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVideoController);
			return cb_getVideoController;
		}

		/// <summary>
		/// A Java call to getVideoController is sent to the managed property, so an override in a
		/// subclass is honored.
		/// </summary>
		static IntPtr n_GetVideoController (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BannerAdView2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.VideoController);
		}
#pragma warning restore 0169

		public virtual unsafe global::Com.Yandex.Mobile.Ads.Common.VideoController? VideoController {
			[global::Android.Runtime.Register ("getVideoController", "()Lcom/yandex/mobile/ads/common/VideoController;", "GetGetVideoControllerHandler")]
			get {
				const string __id = "getVideoController.()Lcom/yandex/mobile/ads/common/VideoController;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// As with AdSize, ownership of the returned local reference passes to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.VideoController> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_destroy;
#pragma warning disable 0169
		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy;
		}

		/// <summary>
		/// A Java-side destroy call on a managed subclass is forwarded to the virtual Destroy, so
		/// an override runs instead of the base Java method.
		/// </summary>
		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<BannerAdView2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Destroy ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("destroy", "()V", "GetDestroyHandler")]
		public virtual unsafe void Destroy ()
		{
			const string __id = "destroy.()V";
			// The method takes no arguments, so null is passed for the argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_loadAd_Lcom_yandex_mobile_ads_common_AdRequest_;
#pragma warning disable 0169
		static Delegate GetLoadAd_Lcom_yandex_mobile_ads_common_AdRequest_Handler ()
		{
			if (cb_loadAd_Lcom_yandex_mobile_ads_common_AdRequest_ == null)
				cb_loadAd_Lcom_yandex_mobile_ads_common_AdRequest_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_LoadAd_Lcom_yandex_mobile_ads_common_AdRequest_);
			return cb_loadAd_Lcom_yandex_mobile_ads_common_AdRequest_;
		}

		/// <summary>
		/// Both the Java this and the request argument are looked up without taking ownership,
		/// because Java still owns those references during the callback.
		/// </summary>
		static void n_LoadAd_Lcom_yandex_mobile_ads_common_AdRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adRequest)
		{
			var __this = global::Java.Lang.Object.GetObject<BannerAdView2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var adRequest = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Common.AdRequest> (native_adRequest, JniHandleOwnership.DoNotTransfer)!;
			__this.LoadAd (adRequest);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("loadAd", "(Lcom/yandex/mobile/ads/common/AdRequest;)V", "GetLoadAd_Lcom_yandex_mobile_ads_common_AdRequest_Handler")]
		public virtual unsafe void LoadAd (global::Com.Yandex.Mobile.Ads.Common.AdRequest? adRequest)
		{
			const string __id = "loadAd.(Lcom/yandex/mobile/ads/common/AdRequest;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null request is passed to Java as a null reference. Otherwise the request's
				// existing handle is passed.
				__args [0] = new JniArgumentValue ((adRequest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adRequest).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// adRequest is kept reachable until the Java call has finished with its handle.
				global::System.GC.KeepAlive (adRequest);
			}
		}

		static Delegate? cb_setAdSize_Lcom_yandex_mobile_ads_banner_AdSize_;
#pragma warning disable 0169
		static Delegate GetSetAdSize_Lcom_yandex_mobile_ads_banner_AdSize_Handler ()
		{
			if (cb_setAdSize_Lcom_yandex_mobile_ads_banner_AdSize_ == null)
				cb_setAdSize_Lcom_yandex_mobile_ads_banner_AdSize_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAdSize_Lcom_yandex_mobile_ads_banner_AdSize_);
			return cb_setAdSize_Lcom_yandex_mobile_ads_banner_AdSize_;
		}

		/// <summary>
		/// Java calls to setAdSize are routed to the managed SetAdSize, with the argument wrapped
		/// but not owned.
		/// </summary>
		static void n_SetAdSize_Lcom_yandex_mobile_ads_banner_AdSize_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adSize)
		{
			var __this = global::Java.Lang.Object.GetObject<BannerAdView2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var adSize = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.AdSize> (native_adSize, JniHandleOwnership.DoNotTransfer)!;
			__this.SetAdSize (adSize);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setAdSize", "(Lcom/yandex/mobile/ads/banner/AdSize;)V", "GetSetAdSize_Lcom_yandex_mobile_ads_banner_AdSize_Handler")]
		public virtual unsafe void SetAdSize (global::Com.Yandex.Mobile.Ads.Banner.AdSize? adSize)
		{
			const string __id = "setAdSize.(Lcom/yandex/mobile/ads/banner/AdSize;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null size becomes a null Java reference.
				__args [0] = new JniArgumentValue ((adSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adSize).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (adSize);
			}
		}

		static Delegate? cb_setAdUnitId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAdUnitId_Ljava_lang_String_Handler ()
		{
			if (cb_setAdUnitId_Ljava_lang_String_ == null)
				cb_setAdUnitId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAdUnitId_Ljava_lang_String_);
			return cb_setAdUnitId_Ljava_lang_String_;
		}

		static void n_SetAdUnitId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adUnitId)
		{
			var __this = global::Java.Lang.Object.GetObject<BannerAdView2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java string is copied into a managed string before it is handed to SetAdUnitId.
			var adUnitId = JNIEnv.GetString (native_adUnitId, JniHandleOwnership.DoNotTransfer)!;
			__this.SetAdUnitId (adUnitId);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setAdUnitId", "(Ljava/lang/String;)V", "GetSetAdUnitId_Ljava_lang_String_Handler")]
		public virtual unsafe void SetAdUnitId (string? adUnitId)
		{
			const string __id = "setAdUnitId.(Ljava/lang/String;)V";
			// The managed string is copied into a new Java string local reference. The finally
			// block deletes that reference after the call, so it does not leak even if the call
			// throws.
			IntPtr native_adUnitId = JNIEnv.NewString (adUnitId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_adUnitId);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_adUnitId);
			}
		}

		static Delegate? cb_setBannerAdEventListener_Lcom_yandex_mobile_ads_banner_BannerAdEventListener_;
#pragma warning disable 0169
		static Delegate GetSetBannerAdEventListener_Lcom_yandex_mobile_ads_banner_BannerAdEventListener_Handler ()
		{
			if (cb_setBannerAdEventListener_Lcom_yandex_mobile_ads_banner_BannerAdEventListener_ == null)
				cb_setBannerAdEventListener_Lcom_yandex_mobile_ads_banner_BannerAdEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBannerAdEventListener_Lcom_yandex_mobile_ads_banner_BannerAdEventListener_);
			return cb_setBannerAdEventListener_Lcom_yandex_mobile_ads_banner_BannerAdEventListener_;
		}

		/// <summary>
		/// Java calls to setBannerAdEventListener reach managed overrides through this callback.
		/// </summary>
		static void n_SetBannerAdEventListener_Lcom_yandex_mobile_ads_banner_BannerAdEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bannerAdEventListener)
		{
			var __this = global::Java.Lang.Object.GetObject<BannerAdView2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var bannerAdEventListener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener> (native_bannerAdEventListener, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBannerAdEventListener (bannerAdEventListener);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java view holds a single listener slot, and this setter replaces whatever it holds.
		/// The events below install and clear their shared implementor through this same setter.
		/// </summary>
		[global::Android.Runtime.Register ("setBannerAdEventListener", "(Lcom/yandex/mobile/ads/banner/BannerAdEventListener;)V", "GetSetBannerAdEventListener_Lcom_yandex_mobile_ads_banner_BannerAdEventListener_Handler")]
		public virtual unsafe void SetBannerAdEventListener (global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener? bannerAdEventListener)
		{
			const string __id = "setBannerAdEventListener.(Lcom/yandex/mobile/ads/banner/BannerAdEventListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is passed to Java as a null reference, and the events' remove
				// accessors rely on that to clear the listener.
				__args [0] = new JniArgumentValue ((bannerAdEventListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bannerAdEventListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (bannerAdEventListener);
			}
		}

		/// <summary>
		/// This weak reference points to the one implementor shared by all six events. The event
		/// helper reuses it while it is alive and otherwise creates and installs a new one.
		/// </summary>
		WeakReference? weak_implementor_SetBannerAdEventListener;

		/// <summary>
		/// Adding a handler either reuses the live implementor or creates one with
		/// __CreateIBannerAdEventListenerImplementor and installs it via SetBannerAdEventListener,
		/// and then attaches the handler. Removing a handler detaches it. Once __IsEmpty reports no
		/// handlers left on any of the six events, the Java listener is cleared with
		/// SetBannerAdEventListener(null).
		/// </summary>
		public event global::System.EventHandler? AdClicked {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor> (
						ref weak_implementor_SetBannerAdEventListener,
						__CreateIBannerAdEventListenerImplementor,
						SetBannerAdEventListener,
						__h => __h.OnAdClickedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor>(
						ref weak_implementor_SetBannerAdEventListener,
						global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor.__IsEmpty,
						__v => SetBannerAdEventListener (null),
						__h => __h.OnAdClickedHandler -= value);
			}
		}

		/// <summary>
		/// This event uses the same shared implementor as AdClicked, and its handlers receive
		/// AdFailedToLoadEventArgs.
		/// </summary>
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Banner.AdFailedToLoadEventArgs>? AdFailedToLoad {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor> (
						ref weak_implementor_SetBannerAdEventListener,
						__CreateIBannerAdEventListenerImplementor,
						SetBannerAdEventListener,
						__h => __h.OnAdFailedToLoadHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor>(
						ref weak_implementor_SetBannerAdEventListener,
						global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor.__IsEmpty,
						__v => SetBannerAdEventListener (null),
						__h => __h.OnAdFailedToLoadHandler -= value);
			}
		}

		/// <summary>
		/// This event shares the implementor. Removing its last handler clears the Java listener
		/// only if every other event is empty too.
		/// </summary>
		public event global::System.EventHandler? AdLoaded {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor> (
						ref weak_implementor_SetBannerAdEventListener,
						__CreateIBannerAdEventListenerImplementor,
						SetBannerAdEventListener,
						__h => __h.OnAdLoadedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor>(
						ref weak_implementor_SetBannerAdEventListener,
						global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor.__IsEmpty,
						__v => SetBannerAdEventListener (null),
						__h => __h.OnAdLoadedHandler -= value);
			}
		}

		/// <summary>
		/// This event uses the shared implementor, and its handlers receive ImpressionEventArgs.
		/// </summary>
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Banner.ImpressionEventArgs>? Impression {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor> (
						ref weak_implementor_SetBannerAdEventListener,
						__CreateIBannerAdEventListenerImplementor,
						SetBannerAdEventListener,
						__h => __h.OnImpressionHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor>(
						ref weak_implementor_SetBannerAdEventListener,
						global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor.__IsEmpty,
						__v => SetBannerAdEventListener (null),
						__h => __h.OnImpressionHandler -= value);
			}
		}

		/// <summary>
		/// This event attaches to the same implementor and has the same install and clear rules.
		/// </summary>
		public event global::System.EventHandler? LeftApplication {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor> (
						ref weak_implementor_SetBannerAdEventListener,
						__CreateIBannerAdEventListenerImplementor,
						SetBannerAdEventListener,
						__h => __h.OnLeftApplicationHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor>(
						ref weak_implementor_SetBannerAdEventListener,
						global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor.__IsEmpty,
						__v => SetBannerAdEventListener (null),
						__h => __h.OnLeftApplicationHandler -= value);
			}
		}

		/// <summary>
		/// This event is also shared. Adding a handler here while no implementor is alive installs
		/// a fresh listener for all six events.
		/// </summary>
		public event global::System.EventHandler? ReturnedToApplication {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor> (
						ref weak_implementor_SetBannerAdEventListener,
						__CreateIBannerAdEventListenerImplementor,
						SetBannerAdEventListener,
						__h => __h.OnReturnedToApplicationHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListener, global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor>(
						ref weak_implementor_SetBannerAdEventListener,
						global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor.__IsEmpty,
						__v => SetBannerAdEventListener (null),
						__h => __h.OnReturnedToApplicationHandler -= value);
			}
		}

		/// <summary>
		/// The factory is passed to the event helper, and the implementor it creates is given this
		/// view.
		/// </summary>
		private global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor __CreateIBannerAdEventListenerImplementor ()
		{
			return new global::Com.Yandex.Mobile.Ads.Banner.IBannerAdEventListenerImplementor (this);
		}
	}
}
