/*
 * An empty sealed class with no members; only its type carries meaning.
 */
namespace BabySleepTracker.Models.Messages.iCloud;

public sealed class CloudOperationResponseMessage
{ }
