/*
 * Copies the tracker database file byte for byte into the given folder, creating the folder first,
 * and returns the full path of the copy.
 */
using System.IO;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class BackupHelper
{
    public static async Task<string> SaveDbAsBytesAsync(string folderPath, string fileName)
    {
        var dbPath = SqlitePlatform.GetDbPath(DatabaseNames.TrackerDbName);
        // The whole file is read into memory before it is written. An existing file with the same
        // name is overwritten.
        var buffer = await File.ReadAllBytesAsync(dbPath).ConfigureAwait(false);
        
        FileSystemHelper.CreateDirectory(folderPath);
        var pathForSave = Path.Combine(folderPath, fileName);
        await File.WriteAllBytesAsync(pathForSave, buffer).ConfigureAwait(false);
        
        return pathForSave;
    }
}
