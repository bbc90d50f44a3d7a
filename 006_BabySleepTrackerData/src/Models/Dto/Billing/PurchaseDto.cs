/*
 * Holds one locally stored purchase, with its product id, state, type and transaction date, as a
 * record whose text form is built by hand. ToString writes the type name and braces and calls
 * PrintMembers, which lets the base record print its members first and then appends these four as
 * name-value pairs.
 */
using System;
using System.Text;
using BabySleepTracker.Data.Models.Db.Billing;

namespace BabySleepTracker.Data.Models.Dto.Billing;

/// <summary>
///     Represents local purchase record
/// </summary>
public sealed record PurchaseDto : DtoBase
{
    /// <summary>
    ///     Purchase product identifier
    /// </summary>
    public string? ProductId { get; set; }

    /// <summary>
    ///     Purchase state
    /// </summary>
    public PurchaseStateEnum PurchaseState { get; set; }

    /// <summary>
    ///     Purchase type
    /// </summary>
    public PurchaseTypeEnum PurchaseType { get; set; }

    /// <summary>
    ///     State transaction date
    /// </summary>
    public DateTime? TransactionDate { get; set; }

    public override string ToString() {
        var builder = new StringBuilder();
        builder.Append("PurchaseDto");
        builder.Append(" { ");
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder) {
        if (base.PrintMembers(builder)) builder.Append(", ");
        builder.Append("ProductId = ");
        // A null ProductId or TransactionDate leaves nothing after the equals sign, because
        // appending a null object or an empty Nullable adds an empty string.
        builder.Append((object?)ProductId);
        builder.Append(", PurchaseState = ");
        builder.Append(PurchaseState.ToString());
        builder.Append(", PurchaseType = ");
        builder.Append(PurchaseType.ToString());
        builder.Append(", TransactionDate = ");
        builder.Append(TransactionDate.ToString());
        // Returning true tells ToString to put a space before the closing brace.
        return true;
    }
}
