using System;

namespace DataLake.Abstractions.Query;

/// <summary>
/// Selects data from the data lake for a single site over a time range.
/// </summary>
public sealed record DataLakeQuery
{
    /// <summary>
    /// Creates a query for the given site and time range.
    /// </summary>
    public DataLakeQuery(Guid siteId, DateTime fromUtc, DateTime toUtc)
    {
        // Equal start and end are accepted, so an empty range is valid. DateTime compares ticks
        // only and ignores Kind, so both values are expected to be UTC already.
        if (toUtc < fromUtc)
            throw new ArgumentException("The end of the time range must not be before its start.", nameof(toUtc));

        // These properties have no setter or init, so a with-expression cannot change them and the
        // checked range stays valid.
        SiteId = siteId;
        FromUtc = fromUtc;
        ToUtc = toUtc;
    }

    /// <summary>
    /// Gets the site whose data is selected.
    /// </summary>
    public Guid SiteId { get; }

    /// <summary>
    /// Gets the start of the time range, in UTC.
    /// </summary>
    public DateTime FromUtc { get; }

    /// <summary>
    /// Gets the end of the time range, in UTC.
    /// </summary>
    public DateTime ToUtc { get; }

    /// <summary>
    /// Gets a value indicating whether results which have not been verified yet may be returned as well.
    /// </summary>
    public bool IncludePending { get; init; } = true;

    /// <summary>
    /// Gets the maximum number of records to return, or <c>null</c> for no limit.
    /// </summary>
    public int? MaxRecords { get; init; }
}
