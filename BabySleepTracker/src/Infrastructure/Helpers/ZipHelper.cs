/*
 * Adds one file to a zip archive on disk, creating the archive on first use. Each call opens and
 * closes the archive, so the entries of a loop of calls are all in the file afterwards.
 */
using System.IO;
using System.IO.Compression;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class ZipHelper
{
    public static void Add(string zipPath, byte[] bytes, string entryName)
    {
        using var stream = new FileStream(zipPath, FileMode.OpenOrCreate);
        using var archive = new ZipArchive(stream, ZipArchiveMode.Update);
        using var entryStream = archive.CreateEntry(entryName).Open();

        entryStream.Write(bytes, 0, bytes.Length);
    }
}
