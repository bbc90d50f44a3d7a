/*
 * A logged sleep in the sleep list.
 */
namespace BabySleepTracker.Models.Dto.Sleep;

public interface ISleep : ISleepOrWake
{
    string Comment { get; set; }
}
