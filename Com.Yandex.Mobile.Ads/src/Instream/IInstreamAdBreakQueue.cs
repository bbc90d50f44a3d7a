/*
 * Exposes the generic Java InstreamAdBreakQueue<T>. The type parameter T is recorded only through
 * JavaTypeParameters, so Poll returns a plain, possibly null Java.Lang.Object that callers must
 * cast themselves. Count maps to getCount, which returns a Java int ("()I").
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream;

[Register("com/yandex/mobile/ads/instream/InstreamAdBreakQueue", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueueInvoker")]
[global::Java.Interop.JavaTypeParameters(new string[] {
    "T",
})]
public interface IInstreamAdBreakQueue : IJavaObject
{
    int Count
    {
        [Register("getCount", "()I", "GetGetCountHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueueInvoker, YandexAds.Android")]
        get;
    }

    [Register("poll", "()Ljava/lang/Object;", "GetPollHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreakQueueInvoker, YandexAds.Android")]
    Java.Lang.Object? Poll();
}
