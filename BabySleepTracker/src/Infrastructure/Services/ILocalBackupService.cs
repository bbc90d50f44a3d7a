namespace BabySleepTracker.Infrastructure.Services;

/// <summary>
/// Keeps a file with the data of the pending keys for moving to another install.
/// </summary>
public interface ILocalBackupService
{
    void WriteMigrationFile();
}
