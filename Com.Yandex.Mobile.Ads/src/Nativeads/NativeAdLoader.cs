/*
 * Exposes the Java native-ad loader to managed code. The constructor creates the Java object from
 * an Android Context, and LoadAd, CancelLoading and SetNativeAdLoadListener forward to the Java
 * methods through the JNI members cached in _members. The static n_ methods and their Get…Handler
 * factories work in the other direction: they let Java calls reach managed overrides of those
 * virtual methods. The AdLoaded and AdFailedToLoad events sit on top of SetNativeAdLoadListener
 * and share one listener implementor, created on the first subscription and detached from Java
 * once __IsEmpty reports no handlers left.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads {
	/// <summary>
	/// <para>
	///  A class that you can use to request a native ad.
	/// </para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/nativeads/NativeAdLoader
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdLoader", DoNotGenerateAcw=true)]
	public class NativeAdLoader : global::Java.Lang.Object {

		/// <summary>
		/// Looks up and caches the Java class by its JNI name, then caches each method and field ID
		/// the first time a member below asks for it by its signature string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdLoader", typeof (NativeAdLoader));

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

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this binding maps
		/// to; the runtime compares them with an instance's actual type to tell a managed subclass
		/// from a plain wrapper.
		/// </summary>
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
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes ownership
		/// of javaReference or leaves it with the caller.
		/// </summary>
		protected NativeAdLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeAdLoader']/constructor[@name='NativeAdLoader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe NativeAdLoader (global::Android.Content.Context context)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor may already have attached a Java object, for example when Java
			// itself is creating this peer; creating another one here would replace it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a null Java reference; otherwise its existing handle
				// is passed and no new reference is created.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// StartCreateInstance allocates the Java object for GetType(), which may be a
				// managed subclass, and SetHandle takes over the returned local reference;
				// FinishCreateInstance then completes construction with the same (Context)
				// signature and argument.
				SetHandle (
						_members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps context reachable until the JNI calls have used its handle.
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Reads and writes the Java instance field b, typed Context, directly through JNI rather
		/// than through a Java method.
		/// </summary>
		[global::Android.Runtime.Register ("b")]
		protected global::Android.Content.Context B {
			get {
				const string __id = "b.Landroid/content/Context;";
				// The field read yields a new local reference; TransferLocalRef lets GetObject
				// take it over and return the registered managed peer if one exists, or a new
				// wrapper otherwise.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}

			set {
				const string __id = "b.Landroid/content/Context;";
				// The setter makes its own local reference for the value and deletes it in
				// finally, whether or not the field write throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value, JniObjectReferenceType.Invalid));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_cancelLoading;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of CancelLoading, so the runtime can ask it for the
		/// native callback when a managed subclass overrides cancelLoading; the delegate is built
		/// once and then reused from cb_cancelLoading.
		/// </summary>
		static Delegate GetCancelLoadingHandler ()
		{
			if (cb_cancelLoading == null)
				cb_cancelLoading = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CancelLoading);
			return cb_cancelLoading;
		}

		static void n_CancelLoading (IntPtr jnienv, IntPtr native__this)
		{
			// The this-reference belongs to the JNI frame, so it is looked up with DoNotTransfer;
			// the virtual call then reaches the managed override.
			global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdLoader __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CancelLoading ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// cancelLoading
		/// </java-name>
		[Register ("cancelLoading", "()V", "GetCancelLoadingHandler")]
		public virtual unsafe void CancelLoading ()
		{
			const string __id = "cancelLoading.()V";
			try {
				// For a managed subclass this calls the Java implementation non-virtually, so an
				// override that calls base.CancelLoading does not loop back into itself; for a
				// plain wrapper it dispatches virtually.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_loadAd_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_;
#pragma warning disable 0169
		static Delegate GetLoadAd_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_Handler ()
		{
			if (cb_loadAd_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_ == null)
				cb_loadAd_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_LoadAd_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_);
			return cb_loadAd_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_;
		}

		static void n_LoadAd_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_nativeAdRequestConfiguration)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdLoader __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// If Java passes null, GetObject returns null, and that null is forwarded to LoadAd
			// unchanged.
			global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration? nativeAdRequestConfiguration = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration> (native_nativeAdRequestConfiguration, JniHandleOwnership.DoNotTransfer);
			__this.LoadAd (nativeAdRequestConfiguration);
		}
#pragma warning restore 0169

		static Delegate cb_setNativeAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeAdLoadListener_;
#pragma warning disable 0169
		static Delegate GetSetNativeAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeAdLoadListener_Handler ()
		{
			if (cb_setNativeAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeAdLoadListener_ == null)
				cb_setNativeAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeAdLoadListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetNativeAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeAdLoadListener_);
			return cb_setNativeAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeAdLoadListener_;
		}

		static void n_SetNativeAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeAdLoadListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdLoader __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdLoader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener? listener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetNativeAdLoadListener (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Shared by both events, this field points at the single implementor installed as the Java
		/// listener. It is held weakly, so it does not keep the implementor alive; once the
		/// implementor has been collected, the next subscription creates and installs a new one.
		/// </summary>
		WeakReference? weak_implementor_SetNativeAdLoadListener;

		/// <summary>
		///  Occurs when ad loading ended because of an error.
		/// </summary>
		/// <java-name>
		/// onAdFailedToLoad
		/// </java-name>
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.AdFailedToLoadEventArgs> AdFailedToLoad {
			add {
				// The first subscription to either event creates an implementor through
				// __CreateINativeAdLoadListenerImplementor and installs it with
				// SetNativeAdLoadListener; later subscriptions only add their handler to the live
				// implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor> (
						ref weak_implementor_SetNativeAdLoadListener,
						__CreateINativeAdLoadListenerImplementor,
						SetNativeAdLoadListener,
						(__h) => __h.OnAdFailedToLoadHandler += value);
			}
			remove {
				// After the handler is removed, __IsEmpty decides whether the implementor has
				// nothing left; in that case the Java listener is cleared with
				// SetNativeAdLoadListener(null).
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor> (
						ref weak_implementor_SetNativeAdLoadListener,
						global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor.__IsEmpty,
						(__v) => SetNativeAdLoadListener (null),
						(__h) => __h.OnAdFailedToLoadHandler -= value);
			}
		}
		/// <summary>
		///  Occurs when ad loading was finished.
		/// </summary>
		/// <java-name>
		/// onAdLoaded
		/// </java-name>
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.AdLoadedEventArgs> AdLoaded {
			add {
				// Shares the implementor with AdFailedToLoad, so subscribing here after that event
				// does not install a second Java listener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor> (
						ref weak_implementor_SetNativeAdLoadListener,
						__CreateINativeAdLoadListenerImplementor,
						SetNativeAdLoadListener,
						(__h) => __h.OnAdLoadedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor> (
						ref weak_implementor_SetNativeAdLoadListener,
						global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor.__IsEmpty,
						(__v) => SetNativeAdLoadListener (null),
						(__h) => __h.OnAdLoadedHandler -= value);
			}
		}

		global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor __CreateINativeAdLoadListenerImplementor ()
		{
			// Passes this loader to the implementor; EventHelper calls this factory only when the
			// weak field holds no live implementor.
			return new global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListenerImplementor (this);
		}

		/// <java-name>
		/// loadAd
		/// </java-name>
		[Register ("loadAd", "(Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;)V", "GetLoadAd_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_Handler")]
		public virtual unsafe void LoadAd (global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration? nativeAdRequestConfiguration)
		{
			const string __id = "loadAd.(Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The configuration is a Java.Lang.Object subclass, so its handle passes straight
				// through; null becomes a null Java reference.
				__args [0] = new JniArgumentValue ((nativeAdRequestConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) nativeAdRequestConfiguration).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (nativeAdRequestConfiguration);
			}
		}

		/// <java-name>
		/// setNativeAdLoadListener
		/// </java-name>
		[Register ("setNativeAdLoadListener", "(Lcom/yandex/mobile/ads/nativeads/NativeAdLoadListener;)V", "GetSetNativeAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeAdLoadListener_Handler")]
		public virtual unsafe void SetNativeAdLoadListener (global::Com.Yandex.Mobile.Ads.Nativeads.INativeAdLoadListener? listener)
		{
			const string __id = "setNativeAdLoadListener.(Lcom/yandex/mobile/ads/nativeads/NativeAdLoadListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast requires the listener to be a Java.Lang.Object; any other
				// INativeAdLoadListener implementation throws InvalidCastException here, before
				// any JNI call. Passing null is how the event remove path detaches the listener.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (listener);
			}
		}

	}
}
