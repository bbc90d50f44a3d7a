/*
 * Wraps a Java media object and reads its aspect ratio through one cached JNI call. The only
 * constructor is internal and takes an existing reference, so instances are never created here and
 * arise only from wrapping Java objects returned by other bindings.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Nativeads {
	/// <java-name>
	/// com/yandex/mobile/ads/nativeads/NativeAdMedia
	/// </java-name>
	[global::Android.Runtime.Register ("com/yandex/mobile/ads/nativeads/NativeAdMedia", DoNotGenerateAcw=true)]
	public sealed class NativeAdMedia : global::Java.Lang.Object {

		/// <summary>
		/// Caches the Java class, and the getAspectRatio method ID on first use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/nativeads/NativeAdMedia", typeof (NativeAdMedia));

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
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal NativeAdMedia (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		///  Returns the aspect ratio of the ad.
		/// </summary>
		/// <returns>
		///  aspect ratio value
		/// </returns>
		/// <java-name>
		/// getAspectRatio
		/// </java-name>
		public unsafe float AspectRatio {
			[Register ("getAspectRatio", "()F", "")]
			get {
				const string __id = "getAspectRatio.()F";
				try {
					// Abstract invocation always dispatches virtually on the Java object, which is
					// all this sealed class needs. The float comes back as a JNI primitive with no
					// reference to release, so the finally block is empty.
					return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
				} finally {
				}
			}
		}

	}
}
