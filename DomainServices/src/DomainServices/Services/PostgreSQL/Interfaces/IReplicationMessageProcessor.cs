/*
 * Declares the contract for processing an entire pgoutput logical replication stream. The open
 * replication connection and a service provider are passed alongside it, and a token allows
 * cancellation.
 */
using Npgsql.Replication.PgOutput.Messages;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Threading;
using Npgsql.Replication;

namespace DomainServices.Services.PostgreSQL.Interfaces
{
    public interface IReplicationMessageProcessor
    {
        // Process the entire replication stream
        Task ProcessReplicationStreamAsync(IAsyncEnumerable<PgOutputReplicationMessage> replicationStream, 
            LogicalReplicationConnection replicationConnection, 
            IServiceProvider serviceProvider, 
            CancellationToken cancellationToken);
    }
}
