namespace BabySleepTracker.Features.TimeCalc.ViewModels.Items
{
    /// <summary>
    /// An entry of the time calculator list: a time or a "+"/"-" button.
    /// </summary>
    public interface ITimeCalcItem
    {
    }
}
