/*
 * Maps a store purchase to the Purchases table: a product id, state and type codes stored as ints,
 * and an optional transaction time.
 */
using System;
using BabySleepTracker.Data.Models.Db.Base;

namespace BabySleepTracker.Data.Models.Db.Billing
{
    [SQLite.Table("Purchases")]
    public sealed class PurchaseDb : DbEntity_Old
    {
        public string ProductId { get; set; }

        public int PurchaseState { get; set; }

        public int PurchaseType { get; set; }

        public DateTime? TransactionDate { get; set; }
    }
}
