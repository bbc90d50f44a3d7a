// Stand-in for Plugin.StoreReview: there is no store here; a review request reaches it and
// changes nothing.
namespace Plugin.StoreReview;

public static class CrossStoreReview
{
    public static StoreReviewImplementation Current { get; } = new();
}

public sealed class StoreReviewImplementation
{
    public void OpenStoreReviewPage(string appId)
    {
    }

    public Task RequestReview(bool testMode) => Task.CompletedTask;
}
