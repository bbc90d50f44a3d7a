/*
 * Sets BillingSettings.Billing_BillingState from existing purchase rows without changing any row.
 * The first row in the Purchased state chooses between the two subscription levels and the full
 * version; if no row is purchased, the ad-supported state is set.
 */
using SQLite;
using BabySleepTracker.Data.Infrastructure;
using BabySleepTracker.Data.Models.Db.Billing;
using BabySleepTracker.Data.Models.Enums;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Migrations
{
    public sealed class Version54Migration : SqliteMigrationBase
    {
        public override int DbVersion => 54;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // No ordering is applied, so with several purchased rows only the one the query
            // returns first counts. Example: a first purchased row with ProductId sub_month_1_new
            // gives WithWidget, and any other product id gives FullVersion.
            var firstPurchase = db.Table<PurchaseDb>()
                .FirstOrDefault(x => x.PurchaseState == (int)PurchaseState.Purchased);
            if (firstPurchase != null)
            {
                if (firstPurchase.ProductId == BabySleepTracker.Const.BillingIds.MonthWithStatsSubscription)
                {
                    Data.Infrastructure.Settings.BillingSettings.Billing_BillingState = BillingTypeEnum.OnlyWithStats;
                }
                else if (firstPurchase.ProductId == BabySleepTracker.Const.BillingIds.MonthWithStatsAndWidgetSubscription)
                {
                    Data.Infrastructure.Settings.BillingSettings.Billing_BillingState = BillingTypeEnum.WithWidget;
                }
                else
                {
                    Data.Infrastructure.Settings.BillingSettings.Billing_BillingState = BillingTypeEnum.FullVersion;
                }
            }
            else
            {
                Data.Infrastructure.Settings.BillingSettings.Billing_BillingState = BillingTypeEnum.Ad;
            }
        }
    }
}
