/*
 * Purchasable feature levels, numbered 0 to 3 in declaration order.
 */
namespace BabySleepTracker.Models.Enums
{
    /// <summary>
    /// Возможные типы покупок (от пользователя и до подписки)
    /// </summary>
    public enum BillingTypeEnum
    {
        /// <summary>
        /// None is 0, the default value of any enum field, so an unset billing type reads as None.
        /// </summary>
        None,
        
        /// <summary>
        /// Покупка подписки на статистику
        /// </summary>
        StatsSubscription,

        /// <summary>
        /// Покупка подписки на виджет статистики
        /// </summary>
        StatsWidgetSubscription,

        /// <summary>
        /// Покупка полной версии приложения
        /// </summary>
        Full
    }
}
