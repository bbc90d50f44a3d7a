/*
 * Records one purchase: product id, its state and type enums from the Db billing models, and an
 * optional transaction date.
 */
using System;
using BabySleepTracker.Models.Db.Billing;

namespace BabySleepTracker.Models.Dto.Billing;

public sealed record PurchaseDto : DtoBase
{
    public string? ProductId { get; set; }
    public PurchaseStateEnum PurchaseState { get; set; }
    public PurchaseTypeEnum PurchaseType { get; set; }
    public DateTime? TransactionDate { get; set; }
}
