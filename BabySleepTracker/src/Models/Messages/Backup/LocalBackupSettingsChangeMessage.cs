/*
 * An empty sealed record; with no members, any two instances compare equal.
 */
namespace BabySleepTracker.Models.Messages.Backup;

public sealed record LocalBackupSettingsChangeMessage
{ }
