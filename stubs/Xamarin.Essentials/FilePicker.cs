// Stand-in for Xamarin.Essentials.FilePicker: the host queues the paths the user gives; a pick
// with nothing queued is a cancelled pick (null).
namespace Xamarin.Essentials;

public sealed class FileResult
{
    public FileResult(string fullPath) => FullPath = fullPath;

    public string FullPath { get; }

    public string FileName => Path.GetFileName(FullPath);

    public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
}

public static class FilePicker
{
    public static Queue<string> PendingPaths { get; } = new();

    public static Task<FileResult> PickAsync() =>
        Task.FromResult(PendingPaths.TryDequeue(out var path) ? new FileResult(path) : null);
}
