/*
 * Wraps Java classes and interfaces of an Android video-ad library as managed peer types, so .NET
 * code can construct, call and subclass them over JNI. Each bound class keeps one static
 * JniPeerMembers table, keyed by its Java class name, through which its constructors, virtual
 * calls and static field reads find their Java members. Every constructor follows one order:
 * return at once if a handle already exists, start the Java instance, adopt its reference with
 * SetHandle, then finish construction. The n_ callbacks, built lazily by the Get...Handler methods
 * named in Register attributes, carry Java calls into managed overrides. The two invoker classes
 * instead cache a class reference and method IDs per instance and call the Java interface getters
 * directly.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace System.Runtime.Versioning {
	/// <summary>
	/// Because the attribute class carries Conditional("NEVER"), uses of it are kept only in builds
	/// that define the NEVER symbol where they are applied; elsewhere they are dropped, so the
	/// attribute has no effect at run time.
	/// </summary>
	[global::System.Diagnostics.Conditional ("NEVER")]
	[global::System.AttributeUsageAttribute (global::System.AttributeTargets.Class | global::System.AttributeTargets.Module | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Assembly, AllowMultiple=true, Inherited=false)]
	internal sealed class SupportedOSPlatformAttribute : global::System.Attribute {
		/// <summary>
		/// The platform name is accepted but not stored, so nothing can read it back from an
		/// instance.
		/// </summary>
		public SupportedOSPlatformAttribute (string platformName)
		{
		}
	}
}

namespace Java.Interop {
	/// <summary>
	/// Holds the hook through which Java.Interop's TypeManager learns extra
	/// Java-package-to-managed-type mappings for this assembly.
	/// </summary>
	internal class __TypeRegistrations {

		/// <summary>
		/// TypeManager takes two parallel arrays, package names and the converters that turn a Java
		/// type name into a managed Type. Both are empty here, so this call adds no package
		/// lookups.
		/// </summary>
		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (
					new string[] {
					},
					new global::System.Converter<string, global::System.Type> []{
					});
		}

		static global::System.Type? Lookup (string[] mappings, string javaType)
		{
			var c = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			return c == null ? null : global::System.Type.GetType (c);
		}
	}
}

namespace Com.Yandex.Mobile.Ads.Video.Playback.View {
	/// <summary>
	///  <para>Container view for all video ad controls.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/video/playback/view/VideoAdControlsContainer
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/view/VideoAdControlsContainer", DoNotGenerateAcw=true)]
	public class VideoAdControlsContainer : global::Android.Widget.FrameLayout {
		/// <summary>
		/// Handle of the Java class object, read through the shared _members table. The new
		/// modifier hides the FrameLayout member of the same name, so code that asks this type for
		/// class_ref gets this class rather than the base one.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this type's own member table, so inherited code that dispatches through
		/// JniPeerMembers resolves methods and constructors on the VideoAdControlsContainer Java
		/// class and not on FrameLayout.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle at which this binding sits; it comes from the same _members table
		/// as class_ref, so the two always agree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered in _members, that is VideoAdControlsContainer itself, paired
		/// with ThresholdClass above.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one. transfer tells the base whether
		/// this peer takes over, copies or leaves the passed JNI reference.
		/// </summary>
		protected VideoAdControlsContainer (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// One table per class, built from the Java class name and the managed type. class_ref, the
		/// constructors and every dispatch in the class go through it, so the name must match the
		/// Java class exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/yandex/mobile/ads/video/playback/view/VideoAdControlsContainer", typeof (VideoAdControlsContainer));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.view']/class[@name='VideoAdControlsContainer']/constructor[@name='VideoAdControlsContainer' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe VideoAdControlsContainer (global::Android.Content.Context context)
			: base (
				IntPtr.Zero,
				global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when this object is being activated for a Java instance
			// that exists; in that case no second Java object is created and the constructor stops
			// here.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				const string __id = "(Landroid/content/Context;)V";
				// stackalloc puts the single argument slot on the stack with no heap allocation;
				// it lives until the constructor returns, which covers both create calls below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context reaches Java as a null reference (IntPtr.Zero) instead of
				// throwing on the managed side.
				__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The runtime type is passed, not typeof(VideoAdControlsContainer), so a managed
				// subclass gets its own Java counterpart constructed instead of the plain base
				// Java class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// SetHandle adopts the local reference from the start call as this peer's handle.
				// It has to run before FinishCreateInstance, which works on the handle already
				// attached to this.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// KeepAlive keeps the context wrapper reachable until the JNI calls that used its
				// raw handle have returned, even when they throw, so the collector cannot finalize
				// it mid-call.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.view']/class[@name='VideoAdControlsContainer']/constructor[@name='VideoAdControlsContainer' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe VideoAdControlsContainer (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs)
			: base (
				IntPtr.Zero,
				global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as in the one-argument constructor; each overload needs its own because
			// each chains to the base with a zero handle.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
				// Two slots, filled in the order of the Java signature, Context then AttributeSet;
				// the slot order must match __id or Java receives mismatched arguments.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A null attrs also becomes a Java null rather than an error here.
				__args [1] = new JniArgumentValue ((attrs == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				// Both object arguments are held, as both had their raw handles copied into the
				// argument array.
				global::System.GC.KeepAlive (attrs);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.video.playback.view']/class[@name='VideoAdControlsContainer']/constructor[@name='VideoAdControlsContainer' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe VideoAdControlsContainer (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr)
			: base (
				IntPtr.Zero,
				global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				// The int is copied by value into the slot, so no reference is involved.
				__args [2] = new JniArgumentValue (defStyleAttr);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// defStyleAttr needs no KeepAlive, being a plain int; only the two object
				// arguments are held until the Java constructor has run.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}
	}
}

namespace Com.Yandex.Mobile.Ads.Video.Playback.Model {
	/// <summary>
	///  <para>Information about ad pod with video ads.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/video/playback/model/AdPodInfo
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/AdPodInfo", DoNotGenerateAcw=true)]
	internal class IAdPodInfoInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo {
		/// <summary>
		/// Per-instance global reference to the runtime class of the wrapped object, which may be
		/// any Java class implementing AdPodInfo. Method IDs are looked up on it, and Dispose
		/// releases it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Class handle of the AdPodInfo type itself, used by Validate to check incoming handles
		/// before any peer exists.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands out the AdPodInfo table, the same one java_class_ref reads from.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Unlike the bound classes, this returns the instance's own concrete class, the same
		/// class_ref its property calls resolve on.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed peer already registered for the handle or creates one for it;
		/// transfer decides whether the caller's reference is consumed.
		/// </summary>
		public static global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument, so a Java object that does not implement
		/// AdPodInfo is rejected before the peer takes the handle. The exception message names the
		/// object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.video.playback.model.AdPodInfo"));
			return handle;
		}

		/// <summary>
		/// Deletes the class reference once and then zeroes the field, so a repeated Dispose skips
		/// the delete; base cleanup runs last, after the class reference is gone.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAdPodInfoInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference, valid only in the current JNI frame, so it
			// is copied to a global reference that later property calls can use and the local one
			// is freed at once.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached callback delegate; null until first requested, then reused for every later
		/// request.
		/// </summary>
		static Delegate cb_getAdPosition;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once through JNINativeWrapper.CreateDelegate, which wraps
		/// n_GetAdPosition for use as a native callback.
		/// </summary>
		static Delegate GetGetAdPositionHandler ()
		{
			if (cb_getAdPosition == null)
				cb_getAdPosition = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAdPosition);
			return cb_getAdPosition;
		}

		/// <summary>
		/// Entry point for a Java call on a managed AdPodInfo: it finds the managed peer for the
		/// borrowed receiver without taking ownership and returns its AdPosition. The ! operator
		/// assumes a peer is found.
		/// </summary>
		static int n_GetAdPosition (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.AdPosition;
		}
#pragma warning restore 0169

		/// <summary>
		/// JNI method ID, cached per instance after the first read; IntPtr.Zero means not yet
		/// looked up.
		/// </summary>
		IntPtr id_getAdPosition;
		public unsafe int AdPosition {
			get {
				if (id_getAdPosition == IntPtr.Zero)
					id_getAdPosition = JNIEnv.GetMethodID (class_ref, "getAdPosition", "()I");
				// Calls getAdPosition on the wrapped object and returns the Java int unchanged.
				return JNIEnv.CallIntMethod (Handle, id_getAdPosition);
			}
		}

		static Delegate cb_getAdsCount;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy, build-once delegate as for AdPosition, here wrapping n_GetAdsCount.
		/// </summary>
		static Delegate GetGetAdsCountHandler ()
		{
			if (cb_getAdsCount == null)
				cb_getAdsCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAdsCount);
			return cb_getAdsCount;
		}

		/// <summary>
		/// Lets Java read AdsCount from a managed implementation of the interface, resolving the
		/// receiver the same borrowed way as n_GetAdPosition.
		/// </summary>
		static int n_GetAdsCount (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.IAdPodInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.AdsCount;
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate cached ID for getAdsCount; it starts at zero for each new invoker because it is
		/// an instance field.
		/// </summary>
		IntPtr id_getAdsCount;
		public unsafe int AdsCount {
			get {
				// Looked up on first read with signature ()I, no arguments and an int result.
				if (id_getAdsCount == IntPtr.Zero)
					id_getAdsCount = JNIEnv.GetMethodID (class_ref, "getAdsCount", "()I");
				// A JNI int is 32-bit like the C# int, so the value passes through with no
				// conversion.
				return JNIEnv.CallIntMethod (Handle, id_getAdsCount);
			}
		}

		/// <summary>
		/// Table for the AdPodInfo Java type; Validate and JniPeerMembers read it, while the
		/// getters use the per-instance class_ref.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/yandex/mobile/ads/video/playback/model/AdPodInfo", typeof (IAdPodInfoInvoker));
	}
}

namespace Com.Yandex.Mobile.Ads.Video.Playback.Model {
	/// <summary>
	///  <para>Information about skip feature.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/video/playback/model/SkipInfo
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/playback/model/SkipInfo", DoNotGenerateAcw=true)]
	internal class ISkipInfoInvoker : global::Java.Lang.Object, global::Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfo {
		/// <summary>
		/// Global reference to the wrapped object's concrete class, created in the constructor and
		/// released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Class handle of SkipInfo itself, checked against incoming handles in Validate.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands out the SkipInfo table defined at the end of the class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// As in IAdPodInfoInvoker, the instance's own concrete class stands in for the interface
		/// here.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Finds or creates the managed peer for a handle, typed as ISkipInfo.
		/// </summary>
		public static global::Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfo? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfo> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// An object that is not a SkipInfo instance fails here with InvalidCastException,
			// before the peer takes the handle.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.yandex.mobile.ads.video.playback.model.SkipInfo"));
			return handle;
		}

		/// <summary>
		/// Zeroing class_ref after the delete keeps a second Dispose from freeing the same global
		/// reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISkipInfoInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one so SkipOffset can use it in
			// later JNI frames, then freed straight away.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getSkipOffset;
#pragma warning disable 0169
		/// <summary>
		/// Creates the n_GetSkipOffset wrapper on the first request and returns the cached one
		/// after that.
		/// </summary>
		static Delegate GetGetSkipOffsetHandler ()
		{
			if (cb_getSkipOffset == null)
				cb_getSkipOffset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetSkipOffset);
			return cb_getSkipOffset;
		}

		/// <summary>
		/// Java-side entry that returns SkipOffset from the managed peer of the borrowed receiver.
		/// </summary>
		static long n_GetSkipOffset (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Playback.Model.ISkipInfo> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.SkipOffset;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getSkipOffset, looked up on first read and kept for the life of the
		/// invoker.
		/// </summary>
		IntPtr id_getSkipOffset;
		public unsafe long SkipOffset {
			get {
				// ()J means no arguments and a Java long result, hence the long property type.
				if (id_getSkipOffset == IntPtr.Zero)
					id_getSkipOffset = JNIEnv.GetMethodID (class_ref, "getSkipOffset", "()J");
				// CallLongMethod returns the 64-bit Java long unchanged.
				return JNIEnv.CallLongMethod (Handle, id_getSkipOffset);
			}
		}

		/// <summary>
		/// Table for the SkipInfo Java type, used by Validate and JniPeerMembers.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/yandex/mobile/ads/video/playback/model/SkipInfo", typeof (ISkipInfoInvoker));
	}
}

namespace Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator {
	/// <summary>
	///  <para>Parameters of ad breaks in VMAP markup.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/video/parser/vmap/configurator/AdBreakParameters
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/parser/vmap/configurator/AdBreakParameters", DoNotGenerateAcw=true)]
	public class AdBreakParameters : global::Java.Lang.Object, global::Android.OS.IParcelable {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.vmap.configurator']/class[@name='AdBreakParameters']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator? Creator {
			// Reads the static CREATOR field on every access with no caching; the field key is the
			// name and its type signature joined by a dot.
			get {
				var __v = _members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;");
				// The local reference from the field read is handed to GetObject with
				// TransferLocalRef, so the wrapper takes it over and the caller frees nothing.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static handle of the AdBreakParameters Java class; new hides the Java.Lang.Object member
		/// of the same name.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The class handle of this binding level, taken from the same _members table as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered in _members, AdBreakParameters itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java AdBreakParameters reference without creating a Java object.
		/// </summary>
		protected AdBreakParameters (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Table keyed by the Java class name; every method, constructor and the CREATOR read in
		/// this class go through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/yandex/mobile/ads/video/parser/vmap/configurator/AdBreakParameters", typeof (AdBreakParameters));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.vmap.configurator']/class[@name='AdBreakParameters']/constructor[@name='AdBreakParameters' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		protected unsafe AdBreakParameters (global::Android.OS.Parcel? p0)
			: base (
				IntPtr.Zero,
				global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the peer is being activated for a Java object that already
			// exists.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				const string __id = "(Landroid/os/Parcel;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null parcel is sent to the Java constructor as a Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passing the runtime type lets a managed subclass construct its own Java
				// counterpart class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the parcel wrapper alive until its handle is no longer in use by the JNI
				// calls above.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Callback delegate for c, created on first request.
		/// </summary>
		static Delegate cb_c;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on C names this method, so the runtime asks it for the native
		/// callback when C is bound for Java calls.
		/// </summary>
		static Delegate GetCHandler ()
		{
			if (cb_c == null)
				cb_c = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_C);
			return cb_c;
		}

		/// <summary>
		/// Calls C on the managed peer, which may be an override, and turns the managed string into
		/// a new Java string whose local reference goes back to the Java caller.
		/// </summary>
		static IntPtr n_C (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.C ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate cb_d;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Build-once delegate wrapping n_D, named in the Register attribute on D.
		/// </summary>
		static Delegate GetDHandler ()
		{
			if (cb_d == null)
				cb_d = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_D);
			return cb_d;
		}

		/// <summary>
		/// Same path as n_C, but returns the result of D as a new Java string.
		/// </summary>
		static IntPtr n_D (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.D ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate cb_describeContents;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Build-once delegate for describeContents, used when Java calls it on a managed instance.
		/// </summary>
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DescribeContents);
			return cb_describeContents;
		}

		/// <summary>
		/// Returns the int from the managed DescribeContents, which may be an override.
		/// </summary>
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		static Delegate cb_e;
#pragma warning disable 0169
		/// <summary>
		/// Build-once delegate wrapping n_E, named in the Register attribute on E.
		/// </summary>
		static Delegate GetEHandler ()
		{
			if (cb_e == null)
				cb_e = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_E);
			return cb_e;
		}

		/// <summary>
		/// Same path as n_C, returning the result of E as a new Java string.
		/// </summary>
		static IntPtr n_E (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.E ());
		}
#pragma warning restore 0169

		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the four-argument Action wrapper once: environment, receiver, parcel and flags.
		/// </summary>
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// Java calls this with raw handles. The parcel is wrapped without taking ownership, since
		/// Java still holds that reference.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Parser.Vmap.Configurator.AdBreakParameters> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The cast keeps every bit of the raw int, including any that ParcelableWriteFlags
			// does not name.
			global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_p1;
			__this.WriteToParcel (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.vmap.configurator']/class[@name='AdBreakParameters']/method[@name='c' and count(parameter)=0]"
		[global::Android.Runtime.Register ("c", "()Ljava/lang/String;", "GetCHandler")]
		public virtual unsafe string? C ()
		{
			// Member key: the Java method name and its JNI signature joined by a dot;
			// ()Ljava/lang/String; means no arguments and a String result.
			const string __id = "c.()Ljava/lang/String;";
			// InvokeVirtualObjectMethod calls virtually when this is exactly AdBreakParameters and
			// non-virtually on the Java class for a managed subclass, so a managed override that
			// calls base.C() does not loop back into itself.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetString copies the Java string into a managed one and, with TransferLocalRef,
			// releases the returned local reference.
			return JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.vmap.configurator']/class[@name='AdBreakParameters']/method[@name='d' and count(parameter)=0]"
		[global::Android.Runtime.Register ("d", "()Ljava/lang/String;", "GetDHandler")]
		public virtual unsafe string? D ()
		{
			// Key for Java method d, which takes no arguments and returns a String.
			const string __id = "d.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The same copy-and-release step as in C.
			return JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.vmap.configurator']/class[@name='AdBreakParameters']/method[@name='e' and count(parameter)=0]"
		[global::Android.Runtime.Register ("e", "()Ljava/lang/String;", "GetEHandler")]
		public virtual unsafe string? E ()
		{
			// Key for Java method e, which takes no arguments and returns a String.
			const string __id = "e.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The same copy-and-release step as in C.
			return JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.vmap.configurator']/class[@name='AdBreakParameters']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			// describeContents takes no arguments and returns an int, which is passed back
			// unchanged.
			const string __id = "describeContents.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.vmap.configurator']/class[@name='AdBreakParameters']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel? p0, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
		{
			// Signature (Landroid/os/Parcel;I)V: a Parcel and an int in, nothing returned.
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				// Slot 0 holds the parcel handle, or IntPtr.Zero for null, and slot 1 the flags as
				// their int value, in signature order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((int) p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the parcel wrapper until the Java write has returned, even if it throws.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}

namespace Com.Yandex.Mobile.Ads.Video.Parser.Offset {
	/// <summary>
	///  <para>VastTimeOffset stores an offset in Vast markup to create AdBreak with Cue Point.</para>
	/// </summary>
	/// <java-name>
	/// com/yandex/mobile/ads/video/parser/offset/VastTimeOffset
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/video/parser/offset/VastTimeOffset", DoNotGenerateAcw=true)]
	public class VastTimeOffset : global::Java.Lang.Object, global::Android.OS.IParcelable {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.offset']/class[@name='VastTimeOffset']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator? Creator {
			// Reads the static CREATOR field anew on each access; nothing is cached on the managed
			// side.
			get {
				var __v = _members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;");
				// TransferLocalRef hands the field's local reference to the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static handle of the VastTimeOffset Java class from the shared table.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			// Class handle of this binding level, the same value class_ref returns.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type registered in _members, VastTimeOffset itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java VastTimeOffset reference that already exists.
		/// </summary>
		protected VastTimeOffset (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Table keyed by the Java class name; all member access in this class resolves through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/yandex/mobile/ads/video/parser/offset/VastTimeOffset", typeof (VastTimeOffset));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.offset']/class[@name='VastTimeOffset']/constructor[@name='VastTimeOffset' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		protected unsafe VastTimeOffset (global::Android.OS.Parcel? p0)
			: base (
				IntPtr.Zero,
				global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Activation for an existing Java object leaves Handle set, and then no new instance
			// is made.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				const string __id = "(Landroid/os/Parcel;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null parcel reaches the Java constructor as a Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The runtime type selects the Java class to build, so managed subclasses get
				// their own counterpart.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Callback delegate for d, built lazily.
		/// </summary>
		static Delegate cb_d;
#pragma warning disable 0169
		/// <summary>
		/// Float-returning wrapper, matching the ()F signature of d.
		/// </summary>
		static Delegate GetDHandler ()
		{
			if (cb_d == null)
				cb_d = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_D);
			return cb_d;
		}

		/// <summary>
		/// Returns the float from D on the managed peer, which may be an override.
		/// </summary>
		static float n_D (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Video.Parser.Offset.VastTimeOffset __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Parser.Offset.VastTimeOffset> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.D ();
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate cb_describeContents;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Build-once delegate for describeContents on this class.
		/// </summary>
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DescribeContents);
			return cb_describeContents;
		}

		/// <summary>
		/// Passes the managed DescribeContents result back to Java.
		/// </summary>
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Yandex.Mobile.Ads.Video.Parser.Offset.VastTimeOffset __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Parser.Offset.VastTimeOffset> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the writeToParcel wrapper on first request and reuses it afterwards.
		/// </summary>
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// Wraps the borrowed parcel handle and casts the raw int to ParcelableWriteFlags before
		/// calling the possibly overridden WriteToParcel.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			global::Com.Yandex.Mobile.Ads.Video.Parser.Offset.VastTimeOffset __this = global::Java.Lang.Object.GetObject<global::Com.Yandex.Mobile.Ads.Video.Parser.Offset.VastTimeOffset> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_p1;
			__this.WriteToParcel (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.offset']/class[@name='VastTimeOffset']/method[@name='d' and count(parameter)=0]"
		[global::Android.Runtime.Register ("d", "()F", "GetDHandler")]
		public virtual unsafe float D ()
		{
			// ()F means no arguments and a Java float result, matched by the Single invoke below.
			const string __id = "d.()F";
			// Dispatches virtually for the exact type and non-virtually for a managed subclass, as
			// the other bound methods do.
			return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.offset']/class[@name='VastTimeOffset']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			// describeContents: no arguments, int result returned as is.
			const string __id = "describeContents.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.video.parser.offset']/class[@name='VastTimeOffset']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel? p0, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
		{
			// Same Java signature as in AdBreakParameters: a Parcel and an int flags value, no
			// result.
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The flags go across as their plain int value, in the second slot as the
				// signature orders.
				__args [1] = new JniArgumentValue ((int) p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The parcel wrapper stays reachable until the Java call has finished with its
				// handle.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
