/*
 * Exposes the Java InstreamAd type, whose one getter, getAdBreaks, returns a java.util.List. .NET
 * sees it as a nullable IList of IInstreamAdBreak.
 */
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Yandex.Mobile.Ads.Instream;

[Register("com/yandex/mobile/ads/instream/InstreamAd", "", "Com.Yandex.Mobile.Ads.Instream.IInstreamAdInvoker")]
public interface IInstreamAd : IJavaObject
{
    global::System.Collections.Generic.IList<Com.Yandex.Mobile.Ads.Instream.IInstreamAdBreak>? AdBreaks
    {
        [Register("getAdBreaks", "()Ljava/util/List;", "GetGetAdBreaksHandler:Com.Yandex.Mobile.Ads.Instream.IInstreamAdInvoker, YandexAds.Android")]
        get;
    }
}
