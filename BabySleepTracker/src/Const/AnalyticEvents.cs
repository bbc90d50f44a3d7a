/*
 * Holds the analytics event names the app sends: purchase-flow steps, time-calculator use, norm
 * edits and navigation from the home screen.
 */
namespace BabySleepTracker.Const
{
    public static class AnalyticEvents
    {
        /// <summary>
        /// Each property is expression-bodied, so every read returns the same literal; changing a
        /// literal changes the event name that every caller sends.
        /// </summary>
        public static string OpenAdviserContactKey => "openAdviserContact";
        public static string StartPurchaseProcess => "startPurchaseProcess";
        public static string BeginInAppPurchase => "beginInAppPurchase";
        public static string BeginSubscriptionPurchase => "beginSubscriptionPurchase";
        public static string EndValidation => "endValidation";
        public static string EndPurchaseProcess => "endPurchaseProcess";
        public static string OpenTimeCalc => "openTimeCalc";
        public static string UseTimeCalc => "useTimeCalc";
        public static string AddNewNorm => "addNewNorm";
        public static string EditNorm => "editNorm";
        public static string GoToSleepListFromHome => "goToSleepListFromHome";
        public static string GoToStatsListFromHome => "goToStatsListFromHome";
        public static string GoToEventListFromHome => "goToEventListFromHome";
        public static string GoToTimeCalcFromHome => "goToTimeCalcFromHome";
    }
}
