/*
 * Binds the older generic repository base to purchases, using PurchaseDb rows and PurchaseDto
 * objects. Storage, SyncId assignment and hooks are all inherited, and this class supplies only
 * the conversion.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Infrastructure.Data.Converters.Billing;
using BabySleepTracker.Models.Db.Billing;
using BabySleepTracker.Models.Dto.Billing;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Billing
{
    public sealed class BillingRepository : SqliteRepositoryBaseOld<PurchaseDb, PurchaseDto>, IBillingRepository
    {
        #region Base
        public BillingRepository(DbContextBase dbContext)
            : base(dbContext)
        {
        }

        /// <summary>
        /// Both directions delegate to PurchaseConverter, and the base calls these on every DTO
        /// read and write.
        /// </summary>
        public override PurchaseDto ToDto(PurchaseDb db)
        {
            return PurchaseConverter.ToDto(db);
        }

        public override PurchaseDb ToDb(PurchaseDto dto)
        {
            return PurchaseConverter.ToDb(dto);
        }
        #endregion Base
    }
}
