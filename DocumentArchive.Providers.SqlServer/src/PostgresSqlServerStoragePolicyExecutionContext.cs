/*
 * Holds the connection string and site data for one storage request; the four-argument constructor
 * chains to the three-argument one for null checks, then adds the file category and clears the
 * mission flag.
 */
namespace DocumentArchive.Providers.SqlServer;

#region Using Directives

using Abstractions.Storage;

#endregion

internal class PostgresSqlServerStoragePolicyExecutionContext : IDocumentStorageExecutionContext
{
    public string ConnectionString { get; }
    public Guid SiteId { get; }
    public string SiteCode { get; }
    public Guid FileCategory { get; }
    public bool IsMissionContext { get; }
    /// <summary>
    /// Fixed value, independent of the connection string.
    /// </summary>
    public string DatabaseProvider => "postgresql";

    public PostgresSqlServerStoragePolicyExecutionContext(string connectionString, Guid siteId, string siteCode)
    {
        ConnectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
        SiteId = siteId;
        SiteCode = siteCode ?? throw new ArgumentNullException(nameof(siteCode));
        IsMissionContext = true;
    }

    public PostgresSqlServerStoragePolicyExecutionContext(string connectionString, Guid siteId, string siteCode,
        Guid fileCategory)
        : this(connectionString, siteId, siteCode)
    {
        FileCategory = fileCategory;
        // Must follow the chained constructor, which set the flag to true.
        IsMissionContext = false;
    }
}
