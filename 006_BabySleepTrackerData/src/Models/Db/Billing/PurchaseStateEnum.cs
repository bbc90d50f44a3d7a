namespace BabySleepTracker.Models.Db.Billing
{
    /// <summary>
    /// Возможные состояния покупки
    /// </summary>
    public enum PurchaseStateEnum
    {
        /// <summary>
        /// Куплено
        /// </summary>
        Purchased = 0, 

        /// <summary>
        /// В процессе (подробнее см. google)
        /// </summary>
        Pending = 1
    }
}
