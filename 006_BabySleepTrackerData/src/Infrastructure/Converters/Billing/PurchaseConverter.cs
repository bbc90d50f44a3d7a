/*
 * Converts purchase records. The two enum fields are stored as plain integers.
 */
using BabySleepTracker.Data.Models.Db.Billing;
using BabySleepTracker.Data.Models.Dto.Billing;

namespace BabySleepTracker.Data.Infrastructure.Converters.Billing
{
    public static class PurchaseConverter
    {
        /// <summary>
        /// Casting an int to an enum never throws, so a stored number outside the declared members
        /// yields an unnamed enum value. For example, a stored 1 maps to Pending and Subscription.
        /// </summary>
        public static PurchaseDto ToDto(this PurchaseDb db)
        {
            return new PurchaseDto
            {
                DbId = db.DbId,
                ProductId = db.ProductId,
                PurchaseState = (PurchaseStateEnum) db.PurchaseState,
                PurchaseType = (PurchaseTypeEnum) db.PurchaseType,
                TransactionDate = db.TransactionDate
            };
        }

        /// <summary>
        /// Writes enum numbers, so reordering PurchaseStateEnum or PurchaseTypeEnum changes the
        /// meaning of existing rows.
        /// </summary>
        public static PurchaseDb ToDb(this PurchaseDto dto)
        {
            return new PurchaseDb
            {
                Id = dto.DbId,
                ProductId = dto.ProductId,
                PurchaseState = (int) dto.PurchaseState,
                PurchaseType = (int) dto.PurchaseType,
                TransactionDate = dto.TransactionDate
            };
        }
    }
}
