/*
 * Exposes the Java ImpressionData type to .NET as a single read-only RawData string. The getter
 * maps to getRawData with signature "()Ljava/lang/String;", and the value may be null. Its handler
 * is resolved through IImpressionDataInvoker, as named in the Register attribute.
 */
using System;
using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Common {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.common']/interface[@name='ImpressionData']"
	[Register ("com/yandex/mobile/ads/common/ImpressionData", "", "Com.Yandex.Mobile.Ads.Common.IImpressionDataInvoker")]
	public interface IImpressionData : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/interface[@name='ImpressionData']/method[@name='getRawData' and count(parameter)=0]"
		string? RawData {
			[Register ("getRawData", "()Ljava/lang/String;", "GetGetRawDataHandler:Com.Yandex.Mobile.Ads.Common.IImpressionDataInvoker, YandexAds.Android")]
			get;
		}
	}
}
