/*
 * Sets the stored billing-state preference from the purchases table without changing any table.
 * The first purchase with PurchaseState 0 decides the state by its product id.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Db.Billing;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version54Migration : SqliteMigrationBase
    {
        public override int DbVersion => 54;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // Only the first matching row counts; later purchases with the same state are ignored.
            var purchase = db.Table<PurchaseDb>().FirstOrDefault(x => x.PurchaseState == 0);
            if (purchase != null)
            {
                if (purchase.ProductId == BillingIds.MonthWithStatsSubscription)
                {
                    BillingPreferences.Billing_BillingState = BillingTypeEnum.StatsSubscription;
                }
                else if (purchase.ProductId == BillingIds.MonthWithStatsAndWidgetSubscription)
                {
                    BillingPreferences.Billing_BillingState = BillingTypeEnum.StatsWidgetSubscription;
                }
                else
                {
                    // Any product id other than the two subscription ids maps to Full.
                    BillingPreferences.Billing_BillingState = BillingTypeEnum.Full;
                }
            }
            else
            {
                // When no row has PurchaseState 0, including when the table is empty, the
                // preference is reset to None.
                BillingPreferences.Billing_BillingState = BillingTypeEnum.None;
            }
        }
    }
}
