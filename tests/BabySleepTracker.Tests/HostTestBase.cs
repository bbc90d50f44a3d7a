/*
 * Base for tests that use the app as a user would, through the host (the phone stand-in): each
 * test gets a new data folder, so that Start() is a first launch. These tests run one at a time,
 * since Xamarin.Forms keeps the running application and its platform in static state.
 */
using BabySleepTracker.Host;
using Xunit;

namespace BabySleepTracker.Tests;

[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class HostCollection
{
    public const string Name = "host";
}

[Collection(HostCollection.Name)]
public abstract class HostTestBase : IDisposable
{
    protected HostTestBase()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "bst-tests", Guid.NewGuid().ToString("N"));
        Session = Program.CreateSession();
    }

    protected HostSession Session { get; }

    protected string DataDir { get; }

    /// <summary>Starts the app on this test's data folder and waits until it settles.</summary>
    protected void Start() => Session.Start(DataDir);

    public void Dispose()
    {
        if (Session.App != null)
        {
            Session.Stop();
        }

        try
        {
            Directory.Delete(DataDir, true);
        }
        catch (IOException)
        {
            // A file the app still holds open stays behind in the temp folder.
        }
    }
}
