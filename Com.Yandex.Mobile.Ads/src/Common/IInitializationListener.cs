using Android.Runtime;

namespace Com.Yandex.Mobile.Ads.Common {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yandex.mobile.ads.common']/interface[@name='InitializationListener']"
	[Register ("com/yandex/mobile/ads/common/InitializationListener", "", "Com.Yandex.Mobile.Ads.Common.IInitializationListenerInvoker")]
	public interface IInitializationListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yandex.mobile.ads.common']/interface[@name='InitializationListener']/method[@name='onInitializationCompleted' and count(parameter)=0]"
		[Register ("onInitializationCompleted", "()V", "GetOnInitializationCompletedHandler:Com.Yandex.Mobile.Ads.Common.IInitializationListenerInvoker, YandexAds.Android")]
		void OnInitializationCompleted ();

	}
}
