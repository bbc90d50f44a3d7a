/*
 * Lets managed code and Java code call each other through a Java video player interface, its
 * listener interface, and one Java view class. The two invoker classes wrap a Java object that
 * implements one of the interfaces. Each invoker checks the handle's type when it is built, keeps
 * a global reference to the object's runtime class, and looks up each Java method ID on first use
 * before calling it through JNI. The static n_ methods work in the other direction: they take a
 * raw Java call, find the managed object for the incoming handle, and forward the call to it. The
 * implementor is a Java-visible listener that raises a .NET event for each callback, always with
 * the same sender, and the view class creates its Java counterpart through any of four constructor
 * shapes.
 */
#pragma warning disable 1591

namespace Com.Yandex.Mobile.Ads.Instream.Player.Content {
	using System;
	using Android.Runtime;
	using Java.Interop;

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayer']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/player/content/VideoPlayer", DoNotGenerateAcw=true)]
	internal class IVideoPlayerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer {
		/// <summary>
		/// Ties the Java interface name to this managed type; Validate checks handles against the
		/// peer type resolved here, and ThresholdType reports it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/player/content/VideoPlayer", typeof (IVideoPlayerInvoker));

		/// <summary>
		/// Handle of the Java interface class itself, used only to test incoming instances; method
		/// IDs are looked up on class_ref instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Global reference to the concrete class of the wrapped Java object. The constructor sets
		/// it once, Dispose releases it, and it stays IntPtr.Zero after disposal.
		/// </summary>
		IntPtr class_ref;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Reports the wrapped object's own runtime class rather than the interface class, unlike
		/// InstreamAdView below, which reports a fixed class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed object registered for a handle, or an invoker around it; what
		/// happens to the handle afterwards follows transfer.
		/// </summary>
		public static global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects any handle whose object does not implement the Java interface, so no invoker
			// is ever built around the wrong type; the message names both the actual class and the
			// expected interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.instream.player.content.VideoPlayer"));
			return handle;
		}

		/// <summary>
		/// Deletes the class global reference and zeroes the field, so a second Dispose skips the
		/// delete, then lets the base class release the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs inside the base initializer, so a mismatched handle throws before the body
		/// sets class_ref.
		/// </summary>
		public IVideoPlayerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only in the current JNI
			// frame. It is promoted to a global one so later method-ID lookups can use it, and the
			// local one is freed at once so it does not occupy a local reference slot.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
		/// <summary>
		/// Cached marshaling delegate for Java calls into a managed getVideoDuration; the field is
		/// static, so all instances share one delegate.
		/// </summary>
		static Delegate? cb_getVideoDuration;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request only; later requests return the same object, so
		/// it is never rebuilt.
		/// </summary>
		static Delegate GetGetVideoDurationHandler ()
		{
			if (cb_getVideoDuration == null)
				cb_getVideoDuration = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_J (n_GetVideoDuration));
			return cb_getVideoDuration;
		}

		/// <summary>
		/// Entry point from Java: jnienv and native__this arrive as raw pointers, the managed
		/// object for native__this is looked up without taking ownership of the handle, and its
		/// VideoDuration is returned as a Java long.
		/// </summary>
		static long n_GetVideoDuration (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.VideoDuration;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for this instance, filled on the first read of VideoDuration;
		/// IntPtr.Zero means the lookup has not happened yet.
		/// </summary>
		IntPtr id_getVideoDuration;
		public unsafe long VideoDuration {
			get {
				// The signature ()J means no arguments and a long result, so CallLongMethod is the
				// matching call; the ID is resolved against class_ref, the object's concrete
				// class.
				if (id_getVideoDuration == IntPtr.Zero)
					id_getVideoDuration = JNIEnv.GetMethodID (class_ref, "getVideoDuration", "()J");
				return JNIEnv.CallLongMethod  (Handle, id_getVideoDuration);
			}
		}
		static Delegate? cb_getVideoPosition;
#pragma warning disable 0169
		static Delegate GetGetVideoPositionHandler ()
		{
			if (cb_getVideoPosition == null)
				cb_getVideoPosition = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_J (n_GetVideoPosition));
			return cb_getVideoPosition;
		}

		static long n_GetVideoPosition (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.VideoPosition;
		}
#pragma warning restore 0169

		IntPtr id_getVideoPosition;
		public unsafe long VideoPosition {
			get {
				// Same lazy lookup as VideoDuration: the first read pays for GetMethodID, and
				// later reads reuse the stored ID.
				if (id_getVideoPosition == IntPtr.Zero)
					id_getVideoPosition = JNIEnv.GetMethodID (class_ref, "getVideoPosition", "()J");
				return JNIEnv.CallLongMethod  (Handle, id_getVideoPosition);
			}
		}
		static Delegate? cb_getVolume;
#pragma warning disable 0169
		static Delegate GetGetVolumeHandler ()
		{
			if (cb_getVolume == null)
				cb_getVolume = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetVolume));
			return cb_getVolume;
		}

		/// <summary>
		/// Same forwarding as n_GetVideoDuration, but the result goes back as a Java float,
		/// matching the _PP_F delegate shape.
		/// </summary>
		static float n_GetVolume (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Volume;
		}
#pragma warning restore 0169

		IntPtr id_getVolume;
		public unsafe float Volume {
			get {
				// ()F marks a float return, so CallFloatMethod is the call that reads the result
				// correctly.
				if (id_getVolume == IntPtr.Zero)
					id_getVolume = JNIEnv.GetMethodID (class_ref, "getVolume", "()F");
				return JNIEnv.CallFloatMethod  (Handle, id_getVolume);
			}
		}
		static Delegate? cb_pauseVideo;
#pragma warning disable 0169
		static Delegate GetPauseVideoHandler ()
		{
			if (cb_pauseVideo == null)
				cb_pauseVideo = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_PauseVideo));
			return cb_pauseVideo;
		}

		/// <summary>
		/// Void forwarding: nothing goes back to Java, and the managed PauseVideo runs on the
		/// object found for native__this.
		/// </summary>
		static void n_PauseVideo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PauseVideo ();
		}
#pragma warning restore 0169

		IntPtr id_pauseVideo;
		public unsafe void PauseVideo ()
		{
			if (id_pauseVideo == IntPtr.Zero)
				id_pauseVideo = JNIEnv.GetMethodID (class_ref, "pauseVideo", "()V");
			JNIEnv.CallVoidMethod (Handle, id_pauseVideo);
		}

		static Delegate? cb_prepareVideo;
#pragma warning disable 0169
		static Delegate GetPrepareVideoHandler ()
		{
			if (cb_prepareVideo == null)
				cb_prepareVideo = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_PrepareVideo));
			return cb_prepareVideo;
		}

		static void n_PrepareVideo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PrepareVideo ();
		}
#pragma warning restore 0169

		IntPtr id_prepareVideo;
		/// <summary>
		/// Same lazy ID pattern as PauseVideo; each method keeps its own ID field, so calling
		/// PrepareVideo first does not resolve pauseVideo.
		/// </summary>
		public unsafe void PrepareVideo ()
		{
			if (id_prepareVideo == IntPtr.Zero)
				id_prepareVideo = JNIEnv.GetMethodID (class_ref, "prepareVideo", "()V");
			JNIEnv.CallVoidMethod (Handle, id_prepareVideo);
		}

		static Delegate? cb_resumeVideo;
#pragma warning disable 0169
		static Delegate GetResumeVideoHandler ()
		{
			if (cb_resumeVideo == null)
				cb_resumeVideo = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_ResumeVideo));
			return cb_resumeVideo;
		}

		static void n_ResumeVideo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeVideo ();
		}
#pragma warning restore 0169

		IntPtr id_resumeVideo;
		public unsafe void ResumeVideo ()
		{
			if (id_resumeVideo == IntPtr.Zero)
				id_resumeVideo = JNIEnv.GetMethodID (class_ref, "resumeVideo", "()V");
			JNIEnv.CallVoidMethod (Handle, id_resumeVideo);
		}

		/// <summary>
		/// Delegate cache for the one player method that takes an argument, hence the _PPL_V shape:
		/// two handles, one object reference, void result.
		/// </summary>
		static Delegate? cb_setVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_;
#pragma warning disable 0169
		static Delegate GetSetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_Handler ()
		{
			if (cb_setVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_ == null)
				cb_setVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_));
			return cb_setVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_;
		}

		/// <summary>
		/// native_p0 is the listener handle from Java. It is mapped to its managed
		/// IVideoPlayerListener, existing or newly wrapped, without taking ownership, and then
		/// passed on.
		/// </summary>
		static void n_SetVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetVideoPlayerListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_setVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_;
		/// <summary>
		/// A null listener goes to Java as a null reference; any other listener is cast to
		/// Java.Lang.Object so its handle can be sent.
		/// </summary>
		public unsafe void SetVideoPlayerListener (global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener? p0)
		{
			if (id_setVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_ == IntPtr.Zero)
				id_setVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_ = JNIEnv.GetMethodID (class_ref, "setVideoPlayerListener", "(Lcom/yandex/mobile/ads/instream/player/content/VideoPlayerListener;)V");
			// One JValue slot on the stack holds the single argument; stackalloc needs the unsafe
			// context the method is declared with.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The signature (L...VideoPlayerListener;)V takes one object of the listener interface
			// and returns void, which matches the one slot in __args.
			JNIEnv.CallVoidMethod (Handle, id_setVideoPlayerListener_Lcom_yandex_mobile_ads_instream_player_content_VideoPlayerListener_, __args);
		}

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.content']/interface[@name='VideoPlayerListener']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/player/content/VideoPlayerListener", DoNotGenerateAcw=true)]
	internal class IVideoPlayerListenerInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener {
		/// <summary>
		/// Same invoker scheme as for the video player, here wrapping a Java listener object so
		/// managed code can send it the five playback callbacks.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/player/content/VideoPlayerListener", typeof (IVideoPlayerListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		IntPtr class_ref;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException for any handle that does not implement the listener
		/// interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.instream.player.content.VideoPlayerListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Same class-reference setup as the player invoker: a global reference to the object's
		/// runtime class, with the local one freed right after.
		/// </summary>
		public IVideoPlayerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
		static Delegate? cb_onVideoCompleted;
#pragma warning disable 0169
		static Delegate GetOnVideoCompletedHandler ()
		{
			if (cb_onVideoCompleted == null)
				cb_onVideoCompleted = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnVideoCompleted));
			return cb_onVideoCompleted;
		}

		/// <summary>
		/// Called from Java when a managed listener receives onVideoCompleted; it finds the managed
		/// object and forwards the call.
		/// </summary>
		static void n_OnVideoCompleted (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoCompleted ();
		}
#pragma warning restore 0169

		IntPtr id_onVideoCompleted;
		/// <summary>
		/// Sends onVideoCompleted to the wrapped Java listener; the method ID is resolved once per
		/// invoker.
		/// </summary>
		public unsafe void OnVideoCompleted ()
		{
			if (id_onVideoCompleted == IntPtr.Zero)
				id_onVideoCompleted = JNIEnv.GetMethodID (class_ref, "onVideoCompleted", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onVideoCompleted);
		}

		static Delegate? cb_onVideoError;
#pragma warning disable 0169
		static Delegate GetOnVideoErrorHandler ()
		{
			if (cb_onVideoError == null)
				cb_onVideoError = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnVideoError));
			return cb_onVideoError;
		}

		/// <summary>
		/// An error arrives with no payload: the ()V shape carries no code or message, only the
		/// fact that it happened.
		/// </summary>
		static void n_OnVideoError (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoError ();
		}
#pragma warning restore 0169

		IntPtr id_onVideoError;
		public unsafe void OnVideoError ()
		{
			// ()V again, so listeners learn of an error but cannot tell which one from this call.
			if (id_onVideoError == IntPtr.Zero)
				id_onVideoError = JNIEnv.GetMethodID (class_ref, "onVideoError", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onVideoError);
		}

		static Delegate? cb_onVideoPaused;
#pragma warning disable 0169
		static Delegate GetOnVideoPausedHandler ()
		{
			if (cb_onVideoPaused == null)
				cb_onVideoPaused = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnVideoPaused));
			return cb_onVideoPaused;
		}

		static void n_OnVideoPaused (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoPaused ();
		}
#pragma warning restore 0169

		IntPtr id_onVideoPaused;
		public unsafe void OnVideoPaused ()
		{
			if (id_onVideoPaused == IntPtr.Zero)
				id_onVideoPaused = JNIEnv.GetMethodID (class_ref, "onVideoPaused", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onVideoPaused);
		}

		static Delegate? cb_onVideoPrepared;
#pragma warning disable 0169
		static Delegate GetOnVideoPreparedHandler ()
		{
			if (cb_onVideoPrepared == null)
				cb_onVideoPrepared = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnVideoPrepared));
			return cb_onVideoPrepared;
		}

		static void n_OnVideoPrepared (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoPrepared ();
		}
#pragma warning restore 0169

		IntPtr id_onVideoPrepared;
		public unsafe void OnVideoPrepared ()
		{
			if (id_onVideoPrepared == IntPtr.Zero)
				id_onVideoPrepared = JNIEnv.GetMethodID (class_ref, "onVideoPrepared", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onVideoPrepared);
		}

		static Delegate? cb_onVideoResumed;
#pragma warning disable 0169
		static Delegate GetOnVideoResumedHandler ()
		{
			if (cb_onVideoResumed == null)
				cb_onVideoResumed = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnVideoResumed));
			return cb_onVideoResumed;
		}

		static void n_OnVideoResumed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Instream.Player.Content.IVideoPlayerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoResumed ();
		}
#pragma warning restore 0169

		IntPtr id_onVideoResumed;
		public unsafe void OnVideoResumed ()
		{
			if (id_onVideoResumed == IntPtr.Zero)
				id_onVideoResumed = JNIEnv.GetMethodID (class_ref, "onVideoResumed", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onVideoResumed);
		}

	}

	/// <summary>
	/// Java class name that the runtime backs with this managed object, so Java can hold it and
	/// call it as a VideoPlayerListener.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/yandex/mobile/ads/instream/player/content/VideoPlayerListenerImplementor")]
	internal sealed class IVideoPlayerListenerImplementor : global::Java.Lang.Object, IVideoPlayerListener {

		/// <summary>
		/// Object passed as the sender of every event this instance raises; it is set in the
		/// constructor and never changed.
		/// </summary>
		object sender;

		/// <summary>
		/// StartCreateInstance creates the Java instance for the no-argument constructor ()V and
		/// returns a local reference; TransferLocalRef passes ownership of it to the base class.
		/// </summary>
		public IVideoPlayerListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yandex/mobile/ads/instream/player/content/VideoPlayerListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			// Completes creation with the same ()V signature once the base initializer has bound
			// Handle.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0169
		/// <summary>
		/// Subscribers for onVideoCompleted; while the field is null the callback does nothing.
		/// </summary>
		public EventHandler OnVideoCompletedHandler;
#pragma warning restore 0169
		public void OnVideoCompleted ()
		{
			// The field is copied to a local first, so a handler removed on another thread between
			// the null check and the call cannot cause a NullReferenceException.
			EventHandler? handler = OnVideoCompletedHandler;
			if (handler != null)
				handler (sender, new EventArgs ());
		}

#pragma warning disable 0169
		public EventHandler OnVideoErrorHandler;
#pragma warning restore 0169
		public void OnVideoError ()
		{
			// Same pattern for errors: a new EventArgs for each callback, with the sender taken
			// from the constructor.
			EventHandler? handler = OnVideoErrorHandler;
			if (handler != null)
				handler (sender, new EventArgs ());
		}

#pragma warning disable 0169
		public EventHandler OnVideoPausedHandler;
#pragma warning restore 0169
		public void OnVideoPaused ()
		{
			EventHandler? handler = OnVideoPausedHandler;
			if (handler != null)
				handler (sender, new EventArgs ());
		}

#pragma warning disable 0169
		public EventHandler OnVideoPreparedHandler;
#pragma warning restore 0169
		public void OnVideoPrepared ()
		{
			// Prepared follows the same copy-then-check rule; handlers attached after the callback
			// fires are not called for it.
			EventHandler? handler = OnVideoPreparedHandler;
			if (handler != null)
				handler (sender, new EventArgs ());
		}

#pragma warning disable 0169
		public EventHandler OnVideoResumedHandler;
#pragma warning restore 0169
		public void OnVideoResumed ()
		{
			EventHandler? handler = OnVideoResumedHandler;
			if (handler != null)
				handler (sender, new EventArgs ());
		}

		/// <summary>
		/// Returns true only when all five handler fields are null; for example, with just
		/// OnVideoPausedHandler attached it returns false.
		/// </summary>
		internal static bool __IsEmpty (IVideoPlayerListenerImplementor value)
		{
			return value.OnVideoCompletedHandler == null && value.OnVideoErrorHandler == null && value.OnVideoPausedHandler == null && value.OnVideoPreparedHandler == null && value.OnVideoResumedHandler == null;
		}
	}

}

namespace Com.Yandex.Mobile.Ads.Instream.Player.AD {
	using System;
	using Android.Runtime;
	using Java.Interop;

	// Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.ad']/class[@name='InstreamAdView']"
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/instream/player/ad/InstreamAdView", DoNotGenerateAcw=true)]
	public class InstreamAdView : global::Android.Widget.FrameLayout {
		/// <summary>
		/// Peer members for the Java view class; the constructors below create instances through
		/// them, and ThresholdType reads its managed type from them.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/instream/player/ad/InstreamAdView", typeof (InstreamAdView));

		/// <summary>
		/// new hides the inherited class_ref with this class's own Java class handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Unlike the invokers, the threshold class here is the fixed Java view class, not the
		/// runtime class of each instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java view that already exists; the handle goes to the base unchanged, with
		/// ownership set by transfer.
		/// </summary>
		protected InstreamAdView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.ad']/class[@name='InstreamAdView']/constructor[@name='InstreamAdView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe InstreamAdView (global::Android.Content.Context? context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base is built with a zero handle; if Handle is already set, a Java object is
			// bound to this instance and no new one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context goes to Java as a null reference; otherwise its handle is passed.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// this.GetType() is passed so the instance created follows the runtime type, which
				// may be a subclass, rather than always InstreamAdView.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", this.GetType (), __args);
				// Binds the returned local reference to this object before the Java constructor
				// runs, because FinishCreateInstance is given this and needs its handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps context reachable until the Java call is done, so the handle copied into
				// __args still refers to a live object.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.ad']/class[@name='InstreamAdView']/constructor[@name='InstreamAdView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe InstreamAdView (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// attrs follows the same rule as context: null becomes a null reference, otherwise
				// its handle is passed.
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.ad']/class[@name='InstreamAdView']/constructor[@name='InstreamAdView' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe InstreamAdView (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs, int defStyleAttr) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				// defStyleAttr is an int passed by value, so only the two reference arguments need
				// KeepAlive below.
				__args [2] = new JniArgumentValue (defStyleAttr);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.instream.player.ad']/class[@name='InstreamAdView']/constructor[@name='InstreamAdView' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;II)V", "")]
		public unsafe InstreamAdView (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Four slots in Java signature order: context, attrs, defStyleAttr, defStyleRes;
				// this order must match the (..II)V descriptor exactly.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				__args [2] = new JniArgumentValue (defStyleAttr);
				__args [3] = new JniArgumentValue (defStyleRes);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;II)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;II)V", this, __args);
			} finally {
				// attrs is kept alive alongside context because its handle sits in __args[1] for
				// the whole Java call.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

	}
}
#pragma warning restore 0169
