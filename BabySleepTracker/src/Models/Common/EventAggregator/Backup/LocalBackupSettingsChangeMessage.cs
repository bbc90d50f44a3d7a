namespace BabySleepTracker.Models.Common.EventAggregator.Backup;

/// <summary>
/// Message about local backup
/// </summary>
public sealed record LocalBackupSettingsChangeMessage
{
}
