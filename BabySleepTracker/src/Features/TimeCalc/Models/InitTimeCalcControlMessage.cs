/*
 * Has no fields or members, so an instance conveys nothing beyond its type.
 */
namespace BabySleepTracker.Features.TimeCalc.Models;

public class InitTimeCalcControlMessage
{
}
