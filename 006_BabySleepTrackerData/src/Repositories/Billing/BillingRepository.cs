using BabySleepTracker.Data.Infrastructure.Converters.Billing;
using BabySleepTracker.Data.Models.Db.Billing;
using BabySleepTracker.Data.Models.Dto.Billing;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Billing;

/// <inheritdoc cref="IBillingRepository"/>
public sealed class BillingRepository(DbContextBase dbContext) : SqliteRepositoryBaseOld<PurchaseDb, PurchaseDto>(dbContext), IBillingRepository
{
	/// <inheritdoc />
	public override PurchaseDto ToDto(PurchaseDb db) => PurchaseConverter.ToDto(db);

	/// <inheritdoc />
	public override PurchaseDb ToDb(PurchaseDto dto) => PurchaseConverter.ToDb(dto);
}
