/*
 * Gates app features by publishing store, settings and billing state: a RuStore build hides most
 * sections, some sections also need their own setting switched on, and the billing state decides
 * free, full or widget access.
 */
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Enums;

namespace BabySleepTracker.Infrastructure.Helpers
{
	/// <summary>
	/// Включение и отключения функционала приложения
	/// </summary>
	public static class AppFeatureHelper
	{
		#region Общие настройки

		/// <summary>
		/// These two fields are read once, when the class is first used, so later changes to
		/// StoreForPublish do not reach them, while the properties below re-read their other
		/// settings on each access.
		/// </summary>
		public static readonly bool IsRuStore = AppSettings.StoreForPublish == StoreEnum.RuStore;
		public static readonly bool IsNotRuStore = AppSettings.StoreForPublish != StoreEnum.RuStore;
		public static bool WithEvents => IsNotRuStore && EventSettings.ShowSleepEvents;
		public static bool WithReports => IsNotRuStore;
		public static bool WithNorms => IsNotRuStore;
		public static bool WithNotes => IsNotRuStore;
		public static bool WithBilling => IsNotRuStore;
		public static bool WithSubscriptionManagement => IsNotRuStore;
		public static bool WithPlanning => IsNotRuStore && AppSettings.WithSleepPlanning;
		public static bool WithNotifications => IsNotRuStore;

		/// <summary>
		/// Показывать ли раздел советов по уходу
		/// </summary>
		public static bool WithAdvisers => Infrastructure.Settings.LanguageSettings.SelectedLanguage != "en";

		/// <summary>
		/// Both flags must hold, so a RuStore build hides places even when ShowSleepPlaces is on.
		/// </summary>
		public static bool WithPlaces => AppSettings.ShowSleepPlaces && IsNotRuStore;

		public static bool WithTags => AppSettings.ShowTags && IsNotRuStore;

		/// <summary>
		/// Статистика
		/// </summary>
		public static bool WithExportStats => IsNotRuStore;

		#endregion

		#region Доступы по подписке

		/// <summary>
		/// This is the exact complement of IsFullVersion: any billing state other than
		/// SubscriptionFree counts as full.
		/// </summary>
		public static bool IsFreeVersion => BillingSettings.Billing_BillingState is BillingTypeEnum.SubscriptionFree;

		/// <summary>
		/// Является ли версия полной
		/// </summary>
		public static bool IsFullVersion => BillingSettings.Billing_BillingState is not BillingTypeEnum.SubscriptionFree;

		/// <summary>
		/// Показать диплинк на виджет
		/// </summary>
		public static bool IsWidgetVersion => BillingSettings.Billing_BillingState
			is BillingTypeEnum.SubscriptionWeb
			or BillingTypeEnum.SubscriptionWebPro;

		#endregion
	}
}
