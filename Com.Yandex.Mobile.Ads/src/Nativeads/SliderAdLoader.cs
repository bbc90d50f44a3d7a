/*
 * Wraps a Java slider ad loader so managed code can create it, request a slider ad from a request
 * configuration, cancel the load and receive the outcome. Calls go from the public methods through
 * the static _members table, which finds each Java method by name and JNI signature and invokes it
 * on the object held in Handle. The static n_ callbacks run the reverse path for managed
 * subclasses that override those methods. SliderAdLoaded and SliderAdFailedToLoad share one
 * listener implementor, set on the Java loader when the first handler arrives and removed once it
 * is empty.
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
    // Metadata.xml XPath class reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='SliderAdLoader']"
    [global::Android.Runtime.Register("com/yandex/mobile/ads/nativeads/SliderAdLoader", DoNotGenerateAcw = true)]
    public class SliderAdLoader : global::Java.Lang.Object
    {
        /// <summary>
        /// Single static member table for the Java SliderAdLoader class. It resolves the class and
        /// caches method IDs for every instance of this wrapper.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/yandex/mobile/ads/nativeads/SliderAdLoader", typeof(SliderAdLoader));

        /// <summary>
        /// Raw JNI handle of the Java class, taken from _members, for other code in this assembly.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Points the base Java.Lang.Object at this class's member table, so its helpers act on the
        /// SliderAdLoader Java class.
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
        /// Returns the same class handle as class_ref. Paired with ThresholdType, it lets a managed
        /// subclass calling base reach this class's Java method without dispatching back into its
        /// own override.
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
        /// The managed type recorded in _members, against which an instance's runtime type is
        /// compared when choosing how to dispatch.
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
        /// Used when a Java object already exists and needs a managed wrapper; transfer decides
        /// whether the JNI reference is taken over or only borrowed.
        /// </summary>
        protected SliderAdLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='SliderAdLoader']/constructor[@name='SliderAdLoader' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [global::Android.Runtime.Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe SliderAdLoader(global::Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is already set only when the runtime bound this peer to a Java object made
            // first; creating another Java object then would leave two.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null context becomes a zero handle, which JNI treats as Java null.
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                // Passing the runtime type lets a subclass be created as its own Java class; the
                // call returns a local reference to the new object.
                var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", ((object)this).GetType(), __args);
                // The peer takes a lasting reference in place of the local one, which would stop
                // being valid when this frame ends.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Invokes the Java constructor with the context argument when the object was only
                // allocated above; it relies on Handle being set first.
                _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, __args);
            }
            finally
            {
                // Holds the context wrapper alive until the JNI calls finish, since __args only
                // carries its raw handle.
                GC.KeepAlive(context);
            }
        }

        /// <summary>
        /// Delegate for n_CancelLoading, built once and held statically so the runtime can reuse it
        /// and it is not collected.
        /// </summary>
        static Delegate? cb_cancelLoading;
#pragma warning disable 0169
        /// <summary>
        /// Referenced by name from the Register attribute on CancelLoading; the runtime asks for it
        /// when registering a managed subclass's Java methods.
        /// </summary>
        static Delegate GetCancelLoadingHandler()
        {
            if (cb_cancelLoading == null)
                cb_cancelLoading = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_CancelLoading);
            return cb_cancelLoading;
        }

        /// <summary>
        /// Turns the borrowed Java this into its managed peer without taking ownership, then calls
        /// the virtual CancelLoading so an override takes effect.
        /// </summary>
        static void n_CancelLoading(IntPtr jnienv, IntPtr native__this)
        {
            Object.GetObject<SliderAdLoader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CancelLoading();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='SliderAdLoader']/method[@name='cancelLoading' and count(parameter)=0]"
        [global::Android.Runtime.Register("cancelLoading", "()V", "GetCancelLoadingHandler")]
        public virtual unsafe void CancelLoading()
        {
            // No arguments are passed, matching the ()V signature in the lookup key.
            _members.InstanceMethods.InvokeVirtualVoidMethod("cancelLoading.()V", this, null);
        }

        /// <summary>
        /// Cached callback delegate for loadSlider, made lazily like cb_cancelLoading.
        /// </summary>
        static Delegate? cb_loadSlider_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_;
#pragma warning disable 0169
        /// <summary>
        /// The delegate type Action&lt;IntPtr, IntPtr, IntPtr&gt; carries JNI env, this and the
        /// configuration reference, matching loadSlider's single object parameter.
        /// </summary>
        static Delegate GetLoadSlider_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_Handler()
        {
            if (cb_loadSlider_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_ == null)
                cb_loadSlider_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_LoadSlider_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_);
            return cb_loadSlider_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_;
        }

        static void n_LoadSlider_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_(IntPtr jnienv, IntPtr native__this, IntPtr native_nativeAdRequestConfiguration)
        {
            SliderAdLoader __this = Object.GetObject<SliderAdLoader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Wraps the borrowed configuration reference with DoNotTransfer; a Java null still
            // arrives as null despite the null-forgiving operator.
            NativeAdRequestConfiguration nativeAdRequestConfiguration = Object.GetObject<NativeAdRequestConfiguration>(native_nativeAdRequestConfiguration, JniHandleOwnership.DoNotTransfer)!;
            __this.LoadSlider(nativeAdRequestConfiguration);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='SliderAdLoader']/method[@name='loadSlider' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.NativeAdRequestConfiguration']]"
        [global::Android.Runtime.Register("loadSlider", "(Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;)V", "GetLoadSlider_Lcom_yandex_mobile_ads_nativeads_NativeAdRequestConfiguration_Handler")]
        public virtual unsafe void LoadSlider(global::Com.Yandex.Mobile.Ads.Nativeads.NativeAdRequestConfiguration nativeAdRequestConfiguration)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null configuration is sent as a zero handle, Java null; this method does not
                // check it.
                __args[0] = new JniArgumentValue((nativeAdRequestConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object)nativeAdRequestConfiguration).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("loadSlider.(Lcom/yandex/mobile/ads/nativeads/NativeAdRequestConfiguration;)V", this, __args);
            }
            finally
            {
                // Keeps the configuration wrapper alive until loadSlider has returned, so its
                // handle in __args is not released early.
                GC.KeepAlive(nativeAdRequestConfiguration);
            }
        }

        static Delegate? cb_setSliderAdLoadListener_Lcom_yandex_mobile_ads_nativeads_SliderAdLoadListener_;
#pragma warning disable 0169
        /// <summary>
        /// Provides the delegate bound for setSliderAdLoadListener overrides in managed subclasses,
        /// creating it on the first request.
        /// </summary>
        static Delegate GetSetSliderAdLoadListener_Lcom_yandex_mobile_ads_nativeads_SliderAdLoadListener_Handler()
        {
            if (cb_setSliderAdLoadListener_Lcom_yandex_mobile_ads_nativeads_SliderAdLoadListener_ == null)
                cb_setSliderAdLoadListener_Lcom_yandex_mobile_ads_nativeads_SliderAdLoadListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetSliderAdLoadListener_Lcom_yandex_mobile_ads_nativeads_SliderAdLoadListener_);
            return cb_setSliderAdLoadListener_Lcom_yandex_mobile_ads_nativeads_SliderAdLoadListener_;
        }

        static void n_SetSliderAdLoadListener_Lcom_yandex_mobile_ads_nativeads_SliderAdLoadListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            SliderAdLoader __this = Object.GetObject<SliderAdLoader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The incoming listener reference can be zero, which maps to null and clears the
            // listener.
            ISliderAdLoadListener? listener = Object.GetObject<ISliderAdLoadListener>(native_listener, JniHandleOwnership.DoNotTransfer);
            __this.SetSliderAdLoadListener(listener);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.nativeads']/class[@name='SliderAdLoader']/method[@name='setSliderAdLoadListener' and count(parameter)=1 and parameter[1][@type='com.yandex.mobile.ads.nativeads.SliderAdLoadListener']]"
        [global::Android.Runtime.Register("setSliderAdLoadListener", "(Lcom/yandex/mobile/ads/nativeads/SliderAdLoadListener;)V", "GetSetSliderAdLoadListener_Lcom_yandex_mobile_ads_nativeads_SliderAdLoadListener_Handler")]
        public virtual unsafe void SetSliderAdLoadListener(global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListener? listener)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // Null becomes a zero handle, Java null; both event remove paths rely on this to
                // detach the listener.
                __args[0] = new JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("setSliderAdLoadListener.(Lcom/yandex/mobile/ads/nativeads/SliderAdLoadListener;)V", this, __args);
            }
            finally
            {
                // Keeps the listener wrapper reachable until the Java setter has returned.
                GC.KeepAlive(listener);
            }
        }

        /*
         *  Handle event SliderAdFailedToLoad
         */
        WeakReference? weak_implementor_SetSliderAdLoadListener;

        /// <summary>
        /// Both slider events store their shared implementor in the weak reference field above, so
        /// the Java loader sees one listener that dispatches to whichever managed handlers are
        /// attached.
        /// </summary>
        public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.SliderAdFailedToLoadEventArgs> SliderAdFailedToLoad
        {
            // With no live implementor in the weak reference, this creates one, passes it to
            // SetSliderAdLoadListener and stores it before adding value to the failure handler. A
            // later subscription to either event reuses that implementor.
            add
            {
                global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerImplementor>(
                    ref weak_implementor_SetSliderAdLoadListener,
                    __CreateISliderAdLoadListenerImplementor,
                    SetSliderAdLoadListener,
                    __h => __h.OnSliderAdFailedToLoadHandler += value
                );
            }
            // Removes value from the failure handler, then calls SetSliderAdLoadListener(null)
            // only if __IsEmpty reports no handlers left on the implementor.
            remove
            {
                global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerImplementor>(
                    ref weak_implementor_SetSliderAdLoadListener,
                    global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerImplementor.__IsEmpty,
                    (__v) => { SetSliderAdLoadListener(null); },
                    __h => __h.OnSliderAdFailedToLoadHandler -= value
                );
            }
        }

        /*
         *  Handle event SliderAdLoaded
         */

        public event global::System.EventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.SliderAdLoadedEventArgs> SliderAdLoaded
        {
            // Mirrors the failure add path for OnSliderAdLoadedHandler; the first subscription to
            // either event installs the listener.
            add
            {
                global::Java.Interop.EventHelper.AddEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerImplementor>(
                    ref weak_implementor_SetSliderAdLoadListener,
                    __CreateISliderAdLoadListenerImplementor,
                    SetSliderAdLoadListener,
                    __h => __h.OnSliderAdLoadedHandler += value
                );
            }
            // A handler still attached to the other slider event keeps the Java listener
            // installed, as long as __IsEmpty reports the implementor in use.
            remove
            {
                global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListener, global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerImplementor>(
                    ref weak_implementor_SetSliderAdLoadListener,
                    global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerImplementor.__IsEmpty,
                    (__v) => { SetSliderAdLoadListener(null); },
                    __h => __h.OnSliderAdLoadedHandler -= value
                );
            }
        }

        /// <summary>
        /// Called by AddEventHandler only when no live implementor exists; the new implementor
        /// receives this loader.
        /// </summary>
        global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerImplementor __CreateISliderAdLoadListenerImplementor()
        {
            return new global::Com.Yandex.Mobile.Ads.Nativeads.ISliderAdLoadListenerImplementor(this);
        }
    }
}
