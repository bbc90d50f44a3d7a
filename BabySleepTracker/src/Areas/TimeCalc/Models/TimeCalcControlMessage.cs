/*
 * Defines three empty message classes with no fields, so each message carries meaning only through
 * its type.
 */
namespace BabySleepTracker.Areas.TimeCalc.Models
{
    public class InitEndDateControlMessage
    {
        public InitEndDateControlMessage() { }
    }

    public class InitLastPeriodControlMessage
    {
        public InitLastPeriodControlMessage() { }
    }

    public class InitTimeCalcControlMessage
    {
        public InitTimeCalcControlMessage() { }
    }
}
