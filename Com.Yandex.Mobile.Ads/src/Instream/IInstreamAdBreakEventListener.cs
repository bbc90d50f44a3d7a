/*
 * Declares the callbacks for one in-stream ad break: prepared, started, completed and error. Each
 * is bound by Java name and signature. Three take no arguments ("()V"). The error callback
 * receives a string that may be null. Calls coming from Java are routed through the handler
 * getters of IInstreamAdBreakEventListenerInvoker named in each Register attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream;

[Register("com/yandex/mobile/ads/instream/InstreamAdBreakEventListener", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker")]
public interface IInstreamAdBreakEventListener : IJavaObject
{
    [Register("onInstreamAdBreakCompleted", "()V", "GetOnInstreamAdBreakCompletedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, YandexAds.Android")]
    void OnInstreamAdBreakCompleted();

    [Register("onInstreamAdBreakError", "(Ljava/lang/String;)V", "GetOnInstreamAdBreakError_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, YandexAds.Android")]
    void OnInstreamAdBreakError(string? p0);

    [Register("onInstreamAdBreakPrepared", "()V", "GetOnInstreamAdBreakPreparedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, YandexAds.Android")]
    void OnInstreamAdBreakPrepared();

    [Register("onInstreamAdBreakStarted", "()V", "GetOnInstreamAdBreakStartedHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakEventListenerInvoker, YandexAds.Android")]
    void OnInstreamAdBreakStarted();
}
