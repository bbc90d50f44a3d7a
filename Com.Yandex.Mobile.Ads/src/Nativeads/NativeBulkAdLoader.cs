/*
 * Wraps a Java bulk native-ad loader so managed code can create it, start or cancel a load of
 * several ads, and receive the results. Each call goes through the shared _members table, which
 * looks up the Java method by name and JNI signature and invokes it on the object held in Handle.
 * The static n_ methods carry calls the other way: when Java calls an overridden method on a
 * managed subclass, they find the managed peer and call its virtual method. The AdsLoaded and
 * AdsFailedToLoad events share one listener implementor. It is installed through
 * SetNativeBulkAdLoadListener when the first handler arrives and cleared once it reports itself
 * empty.
 */
#nullable restore
using System;
using Android.Runtime;
using Com.Yandex.Mobile.Ads.Nativeads;
using Java.Interop;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Com.Yandex.Mobile.Ads.Nativeads
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeBulkAdLoader']"
    [global::Android.Runtime.Register("com/yandex/mobile/ads/nativeads/NativeBulkAdLoader", DoNotGenerateAcw = true)]
    public class NativeBulkAdLoader : global::Java.Lang.Object
    {
        /// <summary>
        /// Holds the JNI class reference for the named Java class and caches its constructor and
        /// method IDs. Every property and call in this class reads from this one static instance,
        /// shared by all loaders.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/nativeads/NativeBulkAdLoader", typeof(NativeBulkAdLoader));

        /// <summary>
        /// Returns the JNI class handle from _members, the same value ThresholdClass returns, for
        /// use by other code in this assembly.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the base Java.Lang.Object this class's member table, so base-class helpers resolve
        /// methods against this Java class and not a parent's.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Together with ThresholdType, marks this class as the level at which dispatch is decided.
        /// A call for an instance of a managed subclass can then reach this class's Java code
        /// directly when the subclass calls base, instead of looping back into the override.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returns the managed type registered in _members. The runtime type of an instance is
        /// compared with it to tell a plain wrapper from a managed subclass.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps a Java object that already exists. transfer says whether this wrapper takes over
        /// the given JNI reference and later releases it, or only borrows it.
        /// </summary>
        protected NativeBulkAdLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeBulkAdLoader']/constructor[@name='NativeBulkAdLoader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [global::Android.Runtime.Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe NativeBulkAdLoader(global::Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base constructor gets a zero handle, so Handle is normally still zero here. It
            // is already set when the Java object came first and the runtime is running this
            // constructor on a peer it has bound to it; a second Java object must not be made
            // then.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null context is sent as a zero handle, which JNI reads as Java null; nothing
                // here rejects it.
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // Creation starts for the runtime type, not only NativeBulkAdLoader, so a managed
                // subclass gets an instance of its own Java class. The result is a local JNI
                // reference.
                var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", ((object)this).GetType(), __args);
                // TransferLocalRef makes the peer hold its own lasting reference and release the
                // local one, so Handle stays valid after this native frame ends.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the matching Java constructor when StartCreateInstance only allocated the
                // object, as it does for a subclass. It needs the handle that was set just above.
                _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, __args);
            }
            finally
            {
                // Keeps the managed context wrapper reachable until the JNI calls return, so its
                // Java reference is not released while its raw handle sits in __args.
                GC.KeepAlive(context);
            }
        }

        /// <summary>
        /// Delegate for n_CancelLoading, made on first use and kept in a static field so one
        /// instance is reused and it stays alive while Java can call it.
        /// </summary>
        static Delegate? cb_cancelLoading;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on CancelLoading. The runtime calls it when binding a
        /// managed subclass's Java class, so a Java call to cancelLoading reaches managed code.
        /// JNINativeWrapper adds the runtime's exception handling for native callbacks.
        /// </summary>
        static Delegate GetCancelLoadingHandler()
        {
            if (cb_cancelLoading == null)
                cb_cancelLoading = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_CancelLoading);
            return cb_cancelLoading;
        }

        /// <summary>
        /// Finds the managed peer for the Java this without taking ownership of the borrowed
        /// reference, then calls the virtual CancelLoading so any subclass override runs.
        /// </summary>
        static void n_CancelLoading(IntPtr jnienv, IntPtr native__this)
        {
            Object.GetObject<NativeBulkAdLoader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CancelLoading();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeBulkAdLoader']/method[@name='cancelLoading' and count(parameter)=0]"
        [global::Android.Runtime.Register("cancelLoading", "()V", "GetCancelLoadingHandler")]
        public virtual unsafe void CancelLoading()
        {
            // The key joins the Java method name and its JNI signature, and the null argument
            // pointer fits the empty ()V parameter list.
            _members.InstanceMethods.InvokeVirtualVoidMethod("cancelLoading.()V", this, null);
        }

        /// <summary>
        /// Cached callback delegate for loadAds, made lazily in the same way as cb_cancelLoading.
        /// </summary>
        static Delegate? cb_loadAds_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_I;
#pragma warning disable 0169
        /// <summary>
        /// The delegate type must match n_LoadAds: JNI env, this, the configuration reference and a
        /// jint count, mirroring the loadAds signature.
        /// </summary>
        static Delegate GetLoadAds_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_IHandler()
        {
            if (cb_loadAds_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_I == null)
                cb_loadAds_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int>)n_LoadAds_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_I);
            return cb_loadAds_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_I;
        }

        static void n_LoadAds_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_I(IntPtr jnienv, IntPtr native__this, IntPtr native_nativeAdRequestConfiguration, int adsCount)
        {
            NativeBulkAdLoader __this = Object.GetObject<NativeBulkAdLoader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The configuration arrives as a borrowed reference, so DoNotTransfer is used. The
            // null-forgiving operator only quiets the compiler: a Java null still reaches LoadAds
            // as null.
            NativeAdRequestConfiguration nativeAdRequestConfiguration = Object.GetObject<NativeAdRequestConfiguration>(native_nativeAdRequestConfiguration, JniHandleOwnership.DoNotTransfer)!;
            __this.LoadAds(nativeAdRequestConfiguration, adsCount);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeBulkAdLoader']/method[@name='loadAds' and count(parameter)=2 and parameter[1][@type='com.yandex.mobile.ads.nativeads.NativeAdRequestConfiguration'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register("loadAds", "(Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;I)V", "GetLoadAds_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_IHandler")]
        public virtual unsafe void LoadAds(global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration nativeAdRequestConfiguration, int adsCount)
        {
            try
            {
                // Two slots, one per Java parameter, in signature order.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((nativeAdRequestConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object)nativeAdRequestConfiguration).Handle);
                // adsCount goes across as a Java int unchanged, with no range check here; for
                // example, 3 reaches loadAds as 3, and zero or negative values pass through as
                // they are.
                __args[1] = new JniArgumentValue(adsCount);
                _members.InstanceMethods.InvokeVirtualVoidMethod("loadAds.(Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;I)V", this, __args);
            }
            finally
            {
                // Keeps the configuration wrapper alive until the call returns, so its handle in
                // __args stays valid.
                GC.KeepAlive(nativeAdRequestConfiguration);
            }
        }

        static Delegate? cb_setNativeBulkAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener_;
#pragma warning disable 0169
        /// <summary>
        /// Supplies the delegate the runtime binds for setNativeBulkAdLoadListener overrides in
        /// managed subclasses; it is cached after the first call.
        /// </summary>
        static Delegate GetSetNativeBulkAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener_Handler()
        {
            if (cb_setNativeBulkAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener_ == null)
                cb_setNativeBulkAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetNativeBulkAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener_);
            return cb_setNativeBulkAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener_;
        }

        static void n_SetNativeBulkAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            NativeBulkAdLoader __this = Object.GetObject<NativeBulkAdLoader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The listener may be null, which is how Java clears it, so unlike the this reference
            // it gets no null-forgiving operator.
            INativeBulkAdLoadListener? listener = Object.GetObject<INativeBulkAdLoadListener>(native_listener, JniHandleOwnership.DoNotTransfer);
            __this.SetNativeBulkAdLoadListener(listener);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='NativeBulkAdLoader']/method[@name='setNativeBulkAdLoadListener' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.NativeBulkAdLoadListener']]"
        [global::Android.Runtime.Register("setNativeBulkAdLoadListener", "(Lcom/yandex/mobile/ads/nativeads/NativeBulkAdLoadListener;)V", "GetSetNativeBulkAdLoadListener_Lcom_yandex_mobile_ads_nativeads_NativeBulkAdLoadListener_Handler")]
        public virtual unsafe void SetNativeBulkAdLoadListener(global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener? listener)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null listener sends a zero handle, Java null. The remove paths of both events
                // use this to detach the listener.
                __args[0] = new JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setNativeBulkAdLoadListener.(Lcom/yandex/mobile/ads/nativeads/NativeBulkAdLoadListener;)V", this, __args);
            }
            finally
            {
                // Keeps the listener wrapper reachable until the Java setter has returned.
                GC.KeepAlive(listener);
            }
        }

        /*
         *  Handle event AdsFailedToLoad
         */
        WeakReference? weak_implementor_SetNativeBulkAdLoadListener;

        /// <summary>
        /// AdsLoaded and AdsFailedToLoad share the weak reference declared above, so both events
        /// feed one implementor object, which is the listener given to the Java loader. Because the
        /// reference is weak, this loader does not itself keep the implementor alive.
        /// </summary>
        public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.AdsFailedToLoadEventArgs> AdsFailedToLoad
        {
            // If the weak reference holds no live implementor, AddEventHandler makes one with the
            // factory, installs it through SetNativeBulkAdLoadListener and stores it, then adds
            // value to the failure handler. For example, subscribing AdsLoaded and then
            // AdsFailedToLoad installs one implementor, and the second subscription only adds a
            // handler.
            add
            {
                global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor>(
                    ref weak_implementor_SetNativeBulkAdLoadListener,
                    __CreateINativeBulkAdLoadListenerImplementor,
                    SetNativeBulkAdLoadListener,
                    __h => __h.OnAdsFailedToLoadHandler += value
                );
            }
            // Removes value from the failure handler. Only when __IsEmpty reports the implementor
            // empty does the listener get cleared with SetNativeBulkAdLoadListener(null).
            remove
            {
                global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor>(
                    ref weak_implementor_SetNativeBulkAdLoadListener,
                    global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor.__IsEmpty,
                    (__v) => { SetNativeBulkAdLoadListener(null); },
                    __h => __h.OnAdsFailedToLoadHandler -= value
                );
            }
        }

        /*
         *  Handle event AdsLoaded
         */

        public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.AdsLoadedEventArgs> AdsLoaded
        {
            // Same as the AdsFailedToLoad add path but hooks OnAdsLoadedHandler; whichever event
            // is subscribed first creates the shared implementor.
            add
            {
                global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor>(
                    ref weak_implementor_SetNativeBulkAdLoadListener,
                    __CreateINativeBulkAdLoadListenerImplementor,
                    SetNativeBulkAdLoadListener,
                    __h => __h.OnAdsLoadedHandler += value
                );
            }
            // Leaves the Java listener in place unless __IsEmpty reports the shared implementor
            // empty after this handler is removed.
            remove
            {
                global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor>(
                    ref weak_implementor_SetNativeBulkAdLoadListener,
                    global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor.__IsEmpty,
                    (__v) => { SetNativeBulkAdLoadListener(null); },
                    __h => __h.OnAdsLoadedHandler -= value
                );
            }
        }

        /// <summary>
        /// Factory passed to AddEventHandler, called only when no live implementor is held; it
        /// hands this loader to the new implementor.
        /// </summary>
        global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor __CreateINativeBulkAdLoadListenerImplementor()
        {
            return new global::Com.Yandex.Mobile.Ads.Nativeads.INativeBulkAdLoadListenerImplementor(this);
        }
    }
}
