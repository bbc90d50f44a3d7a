/*
 * Wraps three Java ad classes so .NET code can call them through JNI: a binder that ties an ad to
 * a view and reports back through a listener, a break position made of a type and a long value,
 * and a holder of break-type name strings. Each class keeps one static JniPeerMembers table that
 * resolves and caches its Java class and method ids. Calls from .NET look up a method by name and
 * signature and invoke it on the Java object. The static n_ callbacks run the other way: Java
 * calls them, and they find the managed peer and forward to its virtual member. The binder's three
 * events share one listener adapter, which is created on the first subscription and detached again
 * when it no longer has any handlers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBinder']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/InstreamAdBinder", DoNotGenerateAcw=true)]
	public partial class InstreamAdBinder : global::Java.Lang.Object {
		// event InstreamAdBinder.Error EventHandler<Com.Yandex.Mobile.Ads.Instream.ErrorEventArgs>
		// event InstreamAdBinder.InstreamAdCompleted EventHandler
		// event InstreamAdBinder.InstreamAdPrepared EventHandler
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdBinder", typeof (InstreamAdBinder));

		/// <summary>
		/// Raw JNI class handle for the binder's Java class, taken from the shared _members table
		/// so the class is resolved once and reused by every call.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the binding runtime this class's member table; the Invoke* helpers below use it to
		/// look up and cache Java method ids by their "name.signature" keys.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class this wrapper is bound
		/// to, so it can tell a plain wrapper from a managed subclass and, for a subclass, call the
		/// Java implementation non-virtually instead of looping back into a managed override.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; the transfer value says
		/// whether this wrapper takes ownership of the given JNI reference.
		/// </summary>
		protected InstreamAdBinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback delegate, built on first request and then reused for every later
		/// registration.
		/// </summary>
		static Delegate? cb_bind_Lcom_yandex_mobile_ads_instream_player_ad_InstreamAdView_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on Bind; the runtime calls it when a Java subclass must
		/// route bind back into managed code, and it wraps n_Bind so managed exceptions are handled
		/// at the JNI boundary rather than escaping into Java.
		/// </summary>
		static Delegate GetBind_Lcom_yandex_mobile_ads_instream_player_ad_InstreamAdView_Handler ()
		{
			if (cb_bind_Lcom_yandex_mobile_ads_instream_player_ad_InstreamAdView_ == null)
				cb_bind_Lcom_yandex_mobile_ads_instream_player_ad_InstreamAdView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Bind_Lcom_yandex_mobile_ads_instream_player_ad_InstreamAdView_);
			return cb_bind_Lcom_yandex_mobile_ads_instream_player_ad_InstreamAdView_;
		}

		/// <summary>
		/// Entry point from Java: both handles are borrowed (DoNotTransfer), so the wrappers do not
		/// free them, and the call is forwarded to the virtual Bind so a managed override runs.
		/// </summary>
		static void n_Bind_Lcom_yandex_mobile_ads_instream_player_ad_InstreamAdView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_instreamAdView)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var instreamAdView = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.AD.InstreamAdView> (native_instreamAdView, JniHandleOwnership.DoNotTransfer)!;
			__this.Bind (instreamAdView);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBinder']/method[@name='bind' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.instream.player.ad.InstreamAdView']]"
		[Register ("bind", "(Lcom/yandex/mobile/ads/instream/player/ad/InstreamAdView;)V", "GetBind_Lcom_yandex_mobile_ads_instream_player_ad_InstreamAdView_Handler")]
		public virtual unsafe void Bind (global::Com.Yandex.Mobile.Ads.Instream.Player.AD.InstreamAdView? instreamAdView)
		{
			// Key the member table uses to find and cache the Java method id; it must match the
			// Java name and JNI signature exactly, or the lookup fails at run time.
			const string __id = "bind.(Lcom/yandex/mobile/ads/instream/player/ad/InstreamAdView;)V";
			try {
				// One JNI argument slot on the stack, matching the single view parameter in the
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null view is passed to Java as a null reference (IntPtr.Zero) rather than
				// throwing here.
				__args [0] = new JniArgumentValue ((instreamAdView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) instreamAdView).Handle);
				// A virtual call when this object is a plain wrapper; for a managed subclass the
				// helper calls the Java method non-virtually so it does not re-enter the override.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the view wrapper alive until the JNI call has returned, so its handle
				// cannot be collected while Java is still reading it.
				GC.KeepAlive (instreamAdView);
			}
		}

		/// <summary>
		/// Cached delegate for invalidateAdPlayer, filled on first use.
		/// </summary>
		static Delegate? cb_invalidateAdPlayer;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in InvalidateAdPlayer's Register attribute; builds the callback wrapper
		/// once.
		/// </summary>
		static Delegate GetInvalidateAdPlayerHandler ()
		{
			if (cb_invalidateAdPlayer == null)
				cb_invalidateAdPlayer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InvalidateAdPlayer);
			return cb_invalidateAdPlayer;
		}

		/// <summary>
		/// Java to managed path: looks up the peer from the borrowed handle and runs the virtual
		/// method.
		/// </summary>
		static void n_InvalidateAdPlayer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.InvalidateAdPlayer ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBinder']/method[@name='invalidateAdPlayer' and count(parameter)=0]"
		[Register ("invalidateAdPlayer", "()V", "GetInvalidateAdPlayerHandler")]
		public virtual unsafe void InvalidateAdPlayer ()
		{
			// Lookup key for a method that takes no arguments and returns void, so null is passed
			// as the argument list below.
			const string __id = "invalidateAdPlayer.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for invalidateVideoPlayer, filled on first use.
		/// </summary>
		static Delegate? cb_invalidateVideoPlayer;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in InvalidateVideoPlayer's Register attribute.
		/// </summary>
		static Delegate GetInvalidateVideoPlayerHandler ()
		{
			if (cb_invalidateVideoPlayer == null)
				cb_invalidateVideoPlayer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InvalidateVideoPlayer);
			return cb_invalidateVideoPlayer;
		}

		/// <summary>
		/// Forwards a Java call to the managed InvalidateVideoPlayer on the peer of the borrowed
		/// handle.
		/// </summary>
		static void n_InvalidateVideoPlayer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.InvalidateVideoPlayer ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBinder']/method[@name='invalidateVideoPlayer' and count(parameter)=0]"
		[Register ("invalidateVideoPlayer", "()V", "GetInvalidateVideoPlayerHandler")]
		public virtual unsafe void InvalidateVideoPlayer ()
		{
			// Key for the argument-free void method invalidateVideoPlayer.
			const string __id = "invalidateVideoPlayer.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for prepareAd.
		/// </summary>
		static Delegate? cb_prepareAd;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in PrepareAd's Register attribute; wraps n_PrepareAd once and returns
		/// the cached copy.
		/// </summary>
		static Delegate GetPrepareAdHandler ()
		{
			if (cb_prepareAd == null)
				cb_prepareAd = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PrepareAd);
			return cb_prepareAd;
		}

		/// <summary>
		/// Java to managed path for prepareAd, dispatching to the virtual PrepareAd.
		/// </summary>
		static void n_PrepareAd (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PrepareAd ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBinder']/method[@name='prepareAd' and count(parameter)=0]"
		[Register ("prepareAd", "()V", "GetPrepareAdHandler")]
		public virtual unsafe void PrepareAd ()
		{
			// Key for the argument-free void method prepareAd; the result, if any, comes back
			// later through the listener's prepared callback.
			const string __id = "prepareAd.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for setInstreamAdListener.
		/// </summary>
		static Delegate? cb_setInstreamAdListener_Lcom_yandex_mobile_ads_instream_InstreamAdListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in SetInstreamAdListener's Register attribute further down.
		/// </summary>
		static Delegate GetSetInstreamAdListener_Lcom_yandex_mobile_ads_instream_InstreamAdListener_Handler ()
		{
			if (cb_setInstreamAdListener_Lcom_yandex_mobile_ads_instream_InstreamAdListener_ == null)
				cb_setInstreamAdListener_Lcom_yandex_mobile_ads_instream_InstreamAdListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetInstreamAdListener_Lcom_yandex_mobile_ads_instream_InstreamAdListener_);
			return cb_setInstreamAdListener_Lcom_yandex_mobile_ads_instream_InstreamAdListener_;
		}

		/// <summary>
		/// The listener handle is borrowed; GetObject returns the managed peer for it, or a wrapper
		/// that exposes it as IInstreamAdListener.
		/// </summary>
		static void n_SetInstreamAdListener_Lcom_yandex_mobile_ads_instream_InstreamAdListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var listener = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener> (native_listener, JniHandleOwnership.DoNotTransfer)!;
			__this.SetInstreamAdListener (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for unbind.
		/// </summary>
		static Delegate? cb_unbind;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in Unbind's Register attribute.
		/// </summary>
		static Delegate GetUnbindHandler ()
		{
			if (cb_unbind == null)
				cb_unbind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Unbind);
			return cb_unbind;
		}

		/// <summary>
		/// Forwards a Java call of unbind to the managed Unbind.
		/// </summary>
		static void n_Unbind (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Unbind ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBinder']/method[@name='unbind' and count(parameter)=0]"
		[Register ("unbind", "()V", "GetUnbindHandler")]
		public virtual unsafe void Unbind ()
		{
			// Key for the argument-free void method unbind.
			const string __id = "unbind.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBinder']/method[@name='setInstreamAdListener' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.instream.InstreamAdListener']]"
		[Register ("setInstreamAdListener", "(Lcom/yandex/mobile/ads/instream/InstreamAdListener;)V", "GetSetInstreamAdListener_Lcom_yandex_mobile_ads_instream_InstreamAdListener_Handler")]
		public virtual unsafe void SetInstreamAdListener (global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener? listener)
		{
			// Key for the setter; the event accessors below also call this method to attach and
			// detach their shared listener adapter.
			const string __id = "setInstreamAdListener.(Lcom/yandex/mobile/ads/instream/InstreamAdListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passing null sends a null listener to Java; the remove accessors rely on this to
				// detach the adapter.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper reachable until Java has received it.
				GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Weak link to the single listener adapter shared by Error, InstreamAdCompleted and
		/// InstreamAdPrepared; weak, so this object does not keep the adapter alive once the
		/// adapter is no longer needed.
		/// </summary>
		WeakReference? weak_implementor_SetInstreamAdListener;

		/// <summary>
		/// Factory EventHelper calls only when no live adapter exists; the adapter is built around
		/// this binder.
		/// </summary>
		global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor __CreateIInstreamAdListenerImplementor ()
		{
			return new global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor (this);
		}

		/// <summary>
		/// Events are layered on the Java listener: subscribing to any of them goes through one
		/// adapter, so calling SetInstreamAdListener directly hands Java a different object than
		/// the one these handlers were added to.
		/// </summary>
		public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Instream.ErrorEventArgs> Error {
			add {
				// If the weak reference still holds an adapter, the handler is added to it;
				// otherwise a new adapter is made, passed to SetInstreamAdListener, stored in the
				// weak reference, and then given the handler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor> (
						ref weak_implementor_SetInstreamAdListener,
						__CreateIInstreamAdListenerImplementor,
						SetInstreamAdListener,
						__h => __h.OnErrorHandler += value);
			}
			remove {
				// Removes the handler; if __IsEmpty then reports that the adapter has no handlers
				// left for any of the three events, SetInstreamAdListener(null) detaches it from
				// Java.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor>(
						ref weak_implementor_SetInstreamAdListener,
						global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor.__IsEmpty,
						__v => SetInstreamAdListener (null),
						__h => __h.OnErrorHandler -= value);
			}
		}

		/// <summary>
		/// Same shared-adapter pattern as Error; only the handler slot on the adapter differs.
		/// </summary>
		public event global::System.EventHandler InstreamAdCompleted {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor> (
						ref weak_implementor_SetInstreamAdListener,
						__CreateIInstreamAdListenerImplementor,
						SetInstreamAdListener,
						__h => __h.OnInstreamAdCompletedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor>(
						ref weak_implementor_SetInstreamAdListener,
						global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor.__IsEmpty,
						__v => SetInstreamAdListener (null),
						__h => __h.OnInstreamAdCompletedHandler -= value);
			}
		}

		/// <summary>
		/// Same shared-adapter pattern; unsubscribing the last handler of all three events clears
		/// the Java listener.
		/// </summary>
		public event global::System.EventHandler InstreamAdPrepared {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor> (
						ref weak_implementor_SetInstreamAdListener,
						__CreateIInstreamAdListenerImplementor,
						SetInstreamAdListener,
						__h => __h.OnInstreamAdPreparedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListener, global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor>(
						ref weak_implementor_SetInstreamAdListener,
						global::Com.Yandex.Mobile.Ads.Instream.IInstreamAdListenerImplementor.__IsEmpty,
						__v => SetInstreamAdListener (null),
						__h => __h.OnInstreamAdPreparedHandler -= value);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/InstreamAdBreakPosition", DoNotGenerateAcw=true)]
	public partial class InstreamAdBreakPosition : global::Java.Lang.Object {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition.Type']"
		[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type", DoNotGenerateAcw=true)]
		public sealed partial class Type : global::Java.Lang.Enum {

			/// <summary>
			/// JNI field id for MILLISECONDS; zero means not looked up yet.
			/// </summary>
			static IntPtr MILLISECONDS_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition.Type']/field[@name='MILLISECONDS']"
			[Register ("MILLISECONDS")]
			public static global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type Milliseconds {
				get {
					// Looks up the field id on first access only; later reads reuse the cached id.
					if (MILLISECONDS_jfieldId == IntPtr.Zero)
						MILLISECONDS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MILLISECONDS", "Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;");
					// class_ref here is the nested Type's own class handle; the static field is
					// read every time, and the local reference is handed to the wrapper
					// (TransferLocalRef), which releases it.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type> (JNIEnv.GetStaticObjectField (class_ref, MILLISECONDS_jfieldId), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Cached field id for PERCENTS, looked up lazily like MILLISECONDS.
			/// </summary>
			static IntPtr PERCENTS_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition.Type']/field[@name='PERCENTS']"
			[Register ("PERCENTS")]
			public static global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type Percents {
				get {
					if (PERCENTS_jfieldId == IntPtr.Zero)
						PERCENTS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PERCENTS", "Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;");
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type> (JNIEnv.GetStaticObjectField (class_ref, PERCENTS_jfieldId), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Cached field id for POSITION, looked up lazily like the others.
			/// </summary>
			static IntPtr POSITION_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition.Type']/field[@name='POSITION']"
			[Register ("POSITION")]
			public static global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type Position {
				get {
					if (POSITION_jfieldId == IntPtr.Zero)
						POSITION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POSITION", "Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;");
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type> (JNIEnv.GetStaticObjectField (class_ref, POSITION_jfieldId), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Separate member table for the nested Java enum class, so its ids never mix with the
			/// outer class's.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type", typeof (Type));
			/// <summary>
			/// Declared new so that code inside Type, including the field getters above, uses the
			/// enum's class handle and not the outer InstreamAdBreakPosition.class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so enum instances only come from the static properties, ValueOf or Values,
			/// each of which wraps an existing Java object.
			/// </summary>
			internal Type (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition.Type']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;", "")]
			public static unsafe global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type? ValueOf (string? name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;";
				// Turns the .NET string into a JNI local string reference; the finally block frees
				// it whether or not the call throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Static call to the Java enum's valueOf; Java's Enum.valueOf throws for a
					// name with no matching constant, and that surfaces here as a managed
					// exception.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Result type is nullable because the wrapper maps a null Java reference to
					// null.
					return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the local string reference built above; without this, repeated calls
					// would pile up local references until the thread returns to Java.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition.Type']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;", "")]
			public static unsafe global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type[] Values ()
			{
				const string __id = "values.()[Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;";
				// Calls the Java enum's values() and gets back a local reference to a Java array.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the Java array into a new managed array of Type wrappers and takes over
				// the array's local reference.
				return (global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type));
			}

		}

		/// <summary>
		/// Member table for the outer position class, used by the getters and the constructor
		/// below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdBreakPosition", typeof (InstreamAdBreakPosition));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java position object; the public constructor further down is the one
		/// that creates a new Java instance.
		/// </summary>
		protected InstreamAdBreakPosition (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate? cb_getPositionType;
#pragma warning disable 0169
		/// <summary>
		/// Connector named by the PositionType getter's Register attribute.
		/// </summary>
		static Delegate GetGetPositionTypeHandler ()
		{
			if (cb_getPositionType == null)
				cb_getPositionType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPositionType);
			return cb_getPositionType;
		}

		/// <summary>
		/// Returns the managed value to Java as a new local reference, which is what a JNI method
		/// returning an object hands back.
		/// </summary>
		static IntPtr n_GetPositionType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.PositionType);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read from Java on each access, with no managed caching; the getter result is non-null by
		/// assertion.
		/// </summary>
		public virtual unsafe global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type PositionType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition']/method[@name='getPositionType' and count(parameter)=0]"
			[Register ("getPositionType", "()Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;", "GetGetPositionTypeHandler")]
			get {
				const string __id = "getPositionType.()Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;";
				// Virtual object-returning call; the returned local reference is given to the
				// wrapper below.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getValue;
#pragma warning disable 0169
		/// <summary>
		/// Connector named by the Value getter's Register attribute.
		/// </summary>
		static Delegate GetGetValueHandler ()
		{
			if (cb_getValue == null)
				cb_getValue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetValue);
			return cb_getValue;
		}

		/// <summary>
		/// Java to managed path for getValue; a long maps straight to JNI's 64-bit "J" type, so no
		/// conversion is needed.
		/// </summary>
		static long n_GetValue (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Value;
		}
#pragma warning restore 0169

		/// <summary>
		/// The long paired with PositionType; the constructor takes both together, so read them as
		/// a pair.
		/// </summary>
		public virtual unsafe long Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()J", "GetGetValueHandler")]
			get {
				const string __id = "getValue.()J";
				try {
					// Uses the Int64 invoker to match the "()J" signature; a mismatched invoker
					// would fail when the method is looked up.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakPosition']/constructor[@name='public InstreamAdBreakPosition(com.yandex.mobile.ads.instream.InstreamAdBreakPosition.Type type, long value)']"
		[Register (".ctor", "(Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;J)V", "")]
		public unsafe InstreamAdBreakPosition (global::Com.Yandex.Mobile.Ads.Instream.InstreamAdBreakPosition.Type? type, long value) : base ((IntPtr) 0, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object already exists for this instance (for example,
			// one created from the Java side), so a second one must not be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {

				// Two argument slots, in signature order: the enum object, then the long.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null type goes to Java as a null reference; whether Java accepts it is decided
				// on the Java side.
				__args [0] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [1] = new JniArgumentValue (value);
				// Passing the runtime type lets a managed subclass get an instance of its own Java
				// subclass instead of the base class; the Java constructor then runs in
				// FinishCreateInstance.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;J)V", ((object) this).GetType (), __args);
				// Sets the handle before the constructor finishes, so any call back into managed
				// code during Java construction finds this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same arguments and signature used to allocate
				// the object.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition$Type;J)V", this, __args);
			} finally {
				// Keeps the enum wrapper alive until the constructor call is done with its handle.
				GC.KeepAlive (type);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakType']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/InstreamAdBreakType", DoNotGenerateAcw=true)]
	public sealed partial class InstreamAdBreakType : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakType']/field[@name='INROLL']"
		[Register ("INROLL")]
		public const string Inroll = "inroll";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakType']/field[@name='MIDROLL']"
		[Register ("MIDROLL")]
		public const string Midroll = "midroll";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakType']/field[@name='PAUSEROLL']"
		[Register ("PAUSEROLL")]
		public const string Pauseroll = "pauseroll";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakType']/field[@name='POSTROLL']"
		[Register ("POSTROLL")]
		public const string Postroll = "postroll";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.instream']/class[@name='InstreamAdBreakType']/field[@name='PREROLL']"
		[Register ("PREROLL")]
		public const string Preroll = "preroll";

		/// <summary>
		/// The break-type names are plain compile-time string constants copied into .NET code, so
		/// reading them never goes through JNI; this table serves only the wrapper members below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/InstreamAdBreakType", typeof (InstreamAdBreakType));

		/// <summary>
		/// Hides the inherited class_ref so code in this class gets this Java class's handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapper constructor; the type is sealed and has no public way to create a Java
		/// instance from .NET.
		/// </summary>
		internal InstreamAdBreakType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
