/*
 * An empty sealed class; it carries nothing but its own type.
 */
namespace BabySleepTracker.Models.Messages.Adv;

public sealed class RewardedAdvShowMessage
{ }
