/*
 * Converts purchase records between the stored form, which keeps state and type as integers, and
 * the DTO form, which uses enums.
 */
using BabySleepTracker.Models.Db.Billing;
using BabySleepTracker.Models.Dto.Billing;

namespace BabySleepTracker.Infrastructure.Data.Converters.Billing;

public static class PurchaseConverter
{
    public static PurchaseDto ToDto(this PurchaseDb db)
    {
        // Integer-to-enum casts do not validate, so a stored number with no matching member
        // becomes an unnamed enum value instead of an error.
        return new PurchaseDto
        {
            DbId = db.DbId,
            ProductId = db.ProductId,
            PurchaseState = (PurchaseStateEnum)db.PurchaseState,
            PurchaseType = (PurchaseTypeEnum)db.PurchaseType,
            TransactionDate = db.TransactionDate,
        };
    }

    public static PurchaseDb ToDb(this PurchaseDto dto)
    {
        return new PurchaseDb
        {
            Id = dto.DbId,
            ProductId = dto.ProductId,
            PurchaseState = (int)dto.PurchaseState,
            PurchaseType = (int)dto.PurchaseType,
            TransactionDate = dto.TransactionDate,
        };
    }
}
