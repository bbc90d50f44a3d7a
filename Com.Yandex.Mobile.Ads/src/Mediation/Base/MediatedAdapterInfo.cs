/*
 * Represents the Java MediatedAdapterInfo class in managed code. The static _members binds the
 * type to that Java class, and class_ref, JniPeerMembers, ThresholdClass and ThresholdType all
 * read from it. As a result, lookups made through the base class resolve against the declared Java
 * class. With DoNotGenerateAcw set, no Java class is produced for this type, and instances are
 * built around existing Java handles through the internal constructor.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Mediation.Base;

[global::Android.Runtime.Register ("com/yandex/mobile/ads/mediation/base/MediatedAdapterInfo", DoNotGenerateAcw=true)]
public sealed class MediatedAdapterInfo : global::Java.Lang.Object {
	static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/yandex/mobile/ads/mediation/base/MediatedAdapterInfo", typeof (MediatedAdapterInfo));

	/// <summary>
	/// The new modifier hides the base member of the same name; this one is static and returns the
	/// Java class handle held by _members.
	/// </summary>
	internal static new nint class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2092:DynamicallyAccessedMembers", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers? JniPeerMembers {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members; }
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2092:DynamicallyAccessedMembers", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override nint ThresholdClass {
		// Unlike the listener invokers, this reports the declared Java class rather than the
		// runtime class of a particular object.
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2092:DynamicallyAccessedMembers", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:UnrecognizedReflectionPattern", Justification = "This is okay as we don't care about the requested specific public members. We only care about the base type's.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Adopts an existing Java reference; transfer states whether the wrapper takes over a local or
	/// global reference or leaves it with the caller.
	/// </summary>
	internal MediatedAdapterInfo (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}
}
