namespace DomainServices.Services.PostgreSQL.Interfaces
{
    using Npgsql.Replication;
    using Npgsql.Replication.PgOutput;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Owns the replication slots and publications that the logical replication stream depends on.
    /// </summary>
    public interface IPostgresReplicationSetup
    {
        /// <summary>
        /// Cleans up existing replication resources and initializes new ones.
        /// </summary>
        /// <remarks>If called multiple times, ensures that all prior replication resources are properly
        /// released before new resources are created. This method is typically used to reset replication state before
        /// performing operations that require fresh replication slots or publications.</remarks>
        /// <returns>A task that represents the asynchronous cleanup and initialization operation.</returns>
        Task CleanupAndInitializeAsync();

        /// <summary>
        /// Asynchronously creates a new replication slot using the specified logical replication connection.
        /// </summary>
        /// <param name="connection">The logical replication connection used to create the replication slot.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains the newly created <see
        /// cref="PgOutputReplicationSlot"/>.</returns>
        Task<PgOutputReplicationSlot> CreateReplicationSlotAsync(
            LogicalReplicationConnection connection,
            CancellationToken cancellationToken);


    }
}
