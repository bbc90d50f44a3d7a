// Stand-in for Xamarin.Essentials.Share: there is no share sheet, so a shared file is copied and a
// shared text written into the shared/ folder of the data folder, where the user finds it.
namespace Xamarin.Essentials;

public sealed class ShareFile
{
    public ShareFile(string fullPath) => FullPath = fullPath;

    public string FullPath { get; }
}

public sealed class ShareFileRequest
{
    public ShareFileRequest()
    {
    }

    public ShareFileRequest(ShareFile file) => File = file;

    public string Title { get; set; }

    public ShareFile File { get; set; }
}

public sealed class ShareTextRequest
{
    public ShareTextRequest(string text) => Text = text;

    public string Text { get; set; }
}

public static class Share
{
    /// <summary>Path of the last file written to shared/, for the host to show.</summary>
    public static string LastSharedPath { get; private set; }

    private static string SharedDirectory => Directory.CreateDirectory(Path.Combine(Platform.DataDirectory, "shared")).FullName;

    public static Task RequestAsync(ShareFileRequest request)
    {
        var target = Path.Combine(SharedDirectory, Path.GetFileName(request.File.FullPath));
        if (!string.Equals(Path.GetFullPath(request.File.FullPath), target, StringComparison.Ordinal))
            System.IO.File.Copy(request.File.FullPath, target, overwrite: true);
        LastSharedPath = target;
        Console.WriteLine($"shared: {target}");
        return Task.CompletedTask;
    }

    public static async Task RequestAsync(ShareTextRequest request)
    {
        var target = Path.Combine(SharedDirectory, $"text_{DateTime.Now:yyyyMMdd_HHmmss_fff}.txt");
        await System.IO.File.WriteAllTextAsync(target, request.Text);
        LastSharedPath = target;
    }
}
