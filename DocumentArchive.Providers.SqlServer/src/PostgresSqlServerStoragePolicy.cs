/*
 * Applies pending Entity Framework Core migrations to the database named by the connection string
 * as soon as the policy is constructed, then hands out execution contexts that carry that
 * connection string with the caller's site data.
 */
namespace DocumentArchive.Providers.SqlServer;

#region Using Directives

using DataAccess;
using Internals;
using DocumentArchive.Abstractions.Storage;
using Microsoft.EntityFrameworkCore;
using ServiceConfiguration;

#endregion

public sealed class PostgresSqlServerStoragePolicy : DocumentStoragePolicy
{
    public string ConnectionString { get; }
    public override Type DocumentStorageProviderType =>
        typeof(SqlServerDocumentStorageProvider);
    
    /// <summary>
    /// A new configuration object is created on every read of this property.
    /// </summary>
    public override IDocumentStorageProviderServiceConfiguration ServiceConfiguration =>
        new PostgresSqlServerDocumentStorageProviderServiceConfiguration();

    public PostgresSqlServerStoragePolicy(string connectionString)
    {
        ConnectionString = connectionString ??
            throw new ArgumentNullException(nameof(connectionString));

        // Runs after the null check, so migration always sees a connection string; any exception
        // from migrating escapes the constructor.
        InitializeResources();
    }
    
    private void InitializeResources()
    {
        using var context = new PostgresDocumentArchiveEntitiesContext(ConnectionString);
        context.Database.Migrate();
    }

    public override IDocumentStorageExecutionContext ToStorageExecutionContext(Guid siteId, 
        string siteCode, Guid fileCategory)
    {
        return new PostgresSqlServerStoragePolicyExecutionContext(ConnectionString, siteId, siteCode, fileCategory);
    }

    public override IDocumentStorageExecutionContext ToMissionStorageExecutionContext(Guid siteId, string siteCode)
    {
        // No file category is passed, so the returned context is marked as a mission context.
        return new PostgresSqlServerStoragePolicyExecutionContext(ConnectionString, siteId, siteCode);
    }
}
