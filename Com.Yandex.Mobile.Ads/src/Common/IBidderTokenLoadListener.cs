using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Common {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.common']/interface[@name='BidderTokenLoadListener']"
	[Register ("com/yandex/mobile/ads/common/BidderTokenLoadListener", "", "Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListenerInvoker")]
	public interface IBidderTokenLoadListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/interface[@name='BidderTokenLoadListener']/method[@name='onBidderTokenFailedToLoad' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onBidderTokenFailedToLoad", "(Ljava/lang/String;)V", "GetOnBidderTokenFailedToLoad_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListenerInvoker, YandexAds.Android")]
		void OnBidderTokenFailedToLoad (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/interface[@name='BidderTokenLoadListener']/method[@name='onBidderTokenLoaded' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onBidderTokenLoaded", "(Ljava/lang/String;)V", "GetOnBidderTokenLoaded_Ljava_lang_String_Handler:Com.Yandex.Mobile.Ads.Common.IBidderTokenLoadListenerInvoker, YandexAds.Android")]
		void OnBidderTokenLoaded (string p0);

	}
}
