using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.Billing;
using BabySleepTracker.Models.Dto.Billing;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Billing
{
    /// <summary>
    /// Purchases as the store reported them.
    /// </summary>
    public interface IBillingRepository : ISqliteRepositoryBaseOld<PurchaseDb, PurchaseDto>
    {
    }
}
