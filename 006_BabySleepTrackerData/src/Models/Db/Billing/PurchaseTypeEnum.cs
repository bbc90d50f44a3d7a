namespace BabySleepTracker.Models.Db.Billing
{
    /// <summary>
    /// Типы покупки
    /// </summary>
    public enum PurchaseTypeEnum
    {
        /// <summary>
        /// Встроенная покупка, в нашем случае тоже что и Subscription
        /// </summary>
        InAppPurchase, 
        
        /// <summary>
        /// Покупка по подписке. Проще говоря, другие не требуют повторного платежа
        /// </summary>
        Subscription
    }
}
