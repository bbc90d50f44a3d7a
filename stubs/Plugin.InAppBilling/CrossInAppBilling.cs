// Stand-in for Plugin.InAppBilling: a store that answers unpaid. It connects and lists the
// products asked for, but holds no purchases and a purchase fails with
// InAppBillingPurchaseException. Only a test may set Paid, so that a purchase goes through.
namespace Plugin.InAppBilling;

public enum ItemType
{
    InAppPurchase,
    Subscription
}

public enum PurchaseState
{
    Purchased,
    PaymentPending
}

public sealed class InAppBillingProduct
{
    public string ProductId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public string LocalizedPrice { get; set; }
}

public sealed class InAppBillingPurchase
{
    public string ProductId { get; set; }

    public string TransactionIdentifier { get; set; }

    public DateTime TransactionDateUtc { get; set; }

    public PurchaseState State { get; set; }
}

public class InAppBillingPurchaseException : Exception
{
    public InAppBillingPurchaseException(string message) : base(message)
    {
    }
}

public static class CrossInAppBilling
{
    public static InAppBillingImplementation Current { get; } = new();
}

public sealed class InAppBillingImplementation
{
    private readonly List<(ItemType Type, InAppBillingPurchase Purchase)> _purchases = new();

    /// <summary>For tests only: when true, a purchase succeeds and is kept; when false, the store holds none.</summary>
    public static bool Paid { get; set; }

    /// <summary>The price text shown for every product.</summary>
    public static string PriceText { get; set; } = "n/a";

    public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);

    public Task DisconnectAsync() => Task.CompletedTask;

    public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds) =>
        Task.FromResult(productIds.Select(id => new InAppBillingProduct
        {
            ProductId = id,
            Name = id,
            Description = itemType.ToString(),
            LocalizedPrice = PriceText
        }));

    public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType)
    {
        if (!Paid)
            throw new InAppBillingPurchaseException("Payments are not available: nothing was bought.");
        var purchase = new InAppBillingPurchase
        {
            ProductId = productId,
            TransactionIdentifier = Guid.NewGuid().ToString("N"),
            TransactionDateUtc = DateTime.UtcNow,
            State = PurchaseState.Purchased
        };
        lock (_purchases)
            _purchases.Add((itemType, purchase));
        return Task.FromResult(purchase);
    }

    public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
    {
        if (!Paid)
            return Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());
        lock (_purchases)
            return Task.FromResult<IEnumerable<InAppBillingPurchase>>(
                _purchases.Where(p => p.Type == itemType).Select(p => p.Purchase).ToList());
    }

    public Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseAsync(params string[] transactionIdentifier)
    {
        lock (_purchases)
            return Task.FromResult<IEnumerable<(string, bool)>>(transactionIdentifier
                .Select(id => (id, _purchases.Any(p => p.Purchase.TransactionIdentifier == id)))
                .ToList());
    }
}
