// Stand-in for Plugin.StoreReview: there is no store here; the store page that the app asks the
// phone to open is printed as "store review: <app id>".
namespace Plugin.StoreReview;

public static class CrossStoreReview
{
    public static StoreReviewImplementation Current { get; } = new();
}

public sealed class StoreReviewImplementation
{
    public void OpenStoreReviewPage(string appId)
    {
        Console.WriteLine($"store review: {appId}");
    }

    public Task RequestReview(bool testMode) => Task.CompletedTask;
}
