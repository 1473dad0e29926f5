using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals;
using DocumentArchive.Providers.SqlServer.DataAccess;
using DocumentArchive.Providers.SqlServer.ServiceConfiguration;
using Microsoft.EntityFrameworkCore;

namespace DocumentArchive.Providers.SqlServer;

/// <summary>
/// Represents an implementation of the <see cref="DocumentStoragePolicy" />
/// abstract class for the SQL storage providers.
/// </summary>
public sealed class SqlServerStoragePolicy : DocumentStoragePolicy
{
    /// <summary>
    /// Gets the document storage policy connection string.
    /// </summary>
    public string ConnectionString { get; }
    /// <inheritdoc/>
    public override Type DocumentStorageProviderType => typeof(SqlServerDocumentStorageProvider);
    /// <inheritdoc/>
    public override IDocumentStorageProviderServiceConfiguration ServiceConfiguration => new SqlServerDocumentStorageProviderServiceConfiguration();

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlServerStoragePolicy"/> class with the specified connection string.
    /// </summary>
    /// <param name="connectionString">Sets the <see cref="ConnectionString"/> property value.</param>
    /// <exception cref="ArgumentNullException"></exception>
    public SqlServerStoragePolicy(string connectionString)
    {
        // The null check runs before InitializeResources, so a null connection string throws here
        // instead of failing inside the database context.
        ConnectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
        InitializeResources();
    }
    /// <summary>
    /// Initializes the various resources, including additional resource validations, that this storage policy darwing on, e.g. databases.
    /// </summary>
    private void InitializeResources()
    {
        using DocumentArchiveEntitiesContext documentArchiveContext = new(ConnectionString);
        // Applies any pending migrations whenever a policy is constructed, so construction blocks
        // on the database and fails if it cannot be reached or migrated.
        documentArchiveContext.Database.Migrate();
    }

    /// <inheritdoc/>
    public override IDocumentStorageExecutionContext ToStorageExecutionContext(Guid siteId, string siteCode, Guid fileCategory)
        => new SqlServerStoragePolicyExecutionContext(ConnectionString, siteId, siteCode, fileCategory);

    /// <inheritdoc/>
    public override IDocumentStorageExecutionContext ToMissionStorageExecutionContext(Guid siteId, string siteCode)
        => new SqlServerStoragePolicyExecutionContext(ConnectionString, siteId, siteCode);
}

/// <summary>
/// Represents the execution context specific for the <see cref="SqlServerStoragePolicy"/> policy.
/// </summary>
internal class SqlServerStoragePolicyExecutionContext : IDocumentStorageExecutionContext
{
    /// <summary>
    /// Gets the connection string the execution context represents.
    /// </summary>
    public string ConnectionString { get; }
    /// <inheritdoc/>
    public Guid SiteId { get; }
    /// <inheritdoc/>
    public string SiteCode { get; }
    /// <inheritdoc/>
    public Guid FileCategory { get; }
    /// <inheritdoc/>
    public bool IsMissionContext { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SqlServerStoragePolicyExecutionContext"/> suitable for mission context.
    /// </summary>
    /// <param name="connectionString">Sets the <see cref="ConnectionString"/> property value.</param>
    /// <param name="siteId">Sets the <see cref="SiteId"/> property value.</param>
    /// <param name="siteCode">Sets the <see cref="SiteCode"/> property value.</param>
    /// <exception cref="ArgumentNullException"></exception>
    public SqlServerStoragePolicyExecutionContext(string connectionString, Guid siteId, string siteCode)
    {
        ConnectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
        SiteId = siteId;
        SiteCode = siteCode ?? throw new ArgumentNullException(nameof(siteCode));
        // A mission context carries no file category, so FileCategory keeps its default empty
        // Guid.
        IsMissionContext = true;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SqlServerStoragePolicyExecutionContext"/> suitable for customer context.
    /// </summary>
    /// <param name="connectionString">Sets the <see cref="ConnectionString"/> property value.</param>
    /// <param name="siteId">Sets the <see cref="SiteId"/> property value.</param>
    /// <param name="siteCode">Sets the <see cref="SiteCode"/> property value.</param>
    /// <param name="fileCategory">Sets the <see cref="FileCategory"/> property value.</param>
    public SqlServerStoragePolicyExecutionContext(string connectionString, Guid siteId, string siteCode, Guid fileCategory)
        : this(connectionString, siteId, siteCode)
    {
        FileCategory = fileCategory;
        // This constructor first runs the mission constructor, which sets IsMissionContext to
        // true, so the flag has to be reset to false after chaining.
        IsMissionContext = false;
    }
}
