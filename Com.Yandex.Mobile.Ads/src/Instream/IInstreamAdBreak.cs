/*
 * Exposes the Java InstreamAdBreak type through two getters. AdBreakPosition returns an
 * InstreamAdBreakPosition and is declared non-nullable. Type returns a string that may be null.
 * Both are bound to their Java methods through IInstreamAdBreakInvoker handlers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream;

[Register("com/yandex/mobile/ads/instream/InstreamAdBreak", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakInvoker")]
public interface IInstreamAdBreak : IJavaObject
{
    InstreamAdBreakPosition AdBreakPosition
    {
        [Register("getAdBreakPosition", "()Lcom/yandex/mobile/ads/instream/InstreamAdBreakPosition;", "GetGetAdBreakPositionHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakInvoker, YandexAds.Android")]
        get;
    }

    string? Type
    {
        [Register("getType", "()Ljava/lang/String;", "GetGetTypeHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakInvoker, YandexAds.Android")]
        get;
    }
}
