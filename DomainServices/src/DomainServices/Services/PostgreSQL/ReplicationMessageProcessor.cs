/*
 * Reads a PostgreSQL logical replication stream of pgoutput messages and passes row inserts,
 * updates and deletes to the handlers registered for the changed table. Each message gets its own
 * DI scope. The dispatch then runs once per site claim under impersonation, so handlers see that
 * claim's security context. Row values are read from the message once, kept in a shared field, and
 * copied for each claim. After each message not cut short by cancellation, its WAL end is reported
 * to the server, even if handlers failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DomainModel.Security;
using DomainServices.Interfaces.ChangeHandling;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Services.PostgreSQL.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Npgsql.Replication;
using Npgsql.Replication.PgOutput.Messages;

namespace DomainServices.Services.PostgreSQL;

/// <summary>
/// Per-message state lives in an instance field that is reset at the start of every message, so the
/// methods below depend on running in this order for one message at a time.
/// </summary>
public class ReplicationMessageProcessor(
    IEntityChangeHandlerRegistry handlerRegistry,
    IHostedServiceSiteClaimsProvider claimsProvider,
    ILogger<ReplicationMessageProcessor> logger) : IReplicationMessageProcessor
{
    // Row values of the message being processed, read once and shared by all claims.
    private Dictionary<string, object>? _currentMessageFields;
    public async Task ProcessReplicationStreamAsync(IAsyncEnumerable<PgOutputReplicationMessage> replicationStream,
        LogicalReplicationConnection replicationConnection, IServiceProvider serviceProvider,
        CancellationToken cancellationToken)
    {
        // Claims are fetched once, before the stream starts, so claims that change while the
        // stream is running are not picked up.
        var claims = (await claimsProvider.Get()).ToList();

        await foreach (var message in replicationStream.WithCancellation(cancellationToken))
        {
            // Cleared so the next message never reuses row values read for the previous one.
            _currentMessageFields = null;
            using var scope = serviceProvider.CreateScope();
            var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
            var messageOperationContext = scope.ServiceProvider.GetService<IMessageOperationContext>();

            // Breaking here skips the status update, so the position of this message is not
            // acknowledged.
            if (cancellationToken.IsCancellationRequested)
                break;

            foreach (var claim in claims)
            {
                // GetService may return null, and the result is passed to Impersonate as it is.
                using (securityContextProvider.Impersonate(claim, messageOperationContext!))
                {
                    if (cancellationToken.IsCancellationRequested)
                        break;

                    try
                    {
                        await ProcessMessage(message, scope.ServiceProvider);
                    }
                    catch (Exception ex)
                    {
                        logger.LogError(ex, "Error processing replication message of type {MessageType}",
                            message.GetType().Name);
                        // Stops the remaining claims for this message only; the status update
                        // below still advances past it. For example, with three claims, a failure
                        // under the second means the third never sees the message.
                        break;
                    }
                }
            }

            // Acknowledges this message's WAL end, so the server will not send it again after a
            // restart.
            replicationConnection.SetReplicationStatus(message.WalEnd);
            await replicationConnection.SendStatusUpdate(cancellationToken);
        }
    }

    /// <summary>
    /// Begin and commit are only logged; any other message type falls through with no action.
    /// </summary>
    private async Task ProcessMessage(PgOutputReplicationMessage message, IServiceProvider serviceProvider)
    {
        switch (message)
        {
            case BeginMessage begin:
                logger.LogDebug("Transaction begin: {Xid} ({TransactionFinalLsn})", begin.TransactionXid,
                    begin.TransactionFinalLsn);
                break;

            case CommitMessage commit:
                logger.LogDebug("Transaction commit: {TransactionEndLsn}", commit.TransactionEndLsn);
                break;

            case InsertMessage insert:
                await HandleTableChange(insert, global::Common.Enums.EntityEnums.ActionTypeEnum.Add, serviceProvider);
                break;

            case UpdateMessage update:
                await HandleTableChange(update, global::Common.Enums.EntityEnums.ActionTypeEnum.Update, serviceProvider);
                break;

            case DeleteMessage delete:
                await HandleTableChange(delete, global::Common.Enums.EntityEnums.ActionTypeEnum.Delete, serviceProvider);
                break;
        }
    }

    private async Task HandleTableChange(PgOutputReplicationMessage message,
        global::Common.Enums.EntityEnums.ActionTypeEnum operationType,
        IServiceProvider serviceProvider)
    {
        // Null arises only for types other than these three, which ProcessMessage never passes
        // here.
        var tableName = message switch
        {
            InsertMessage insert => insert.Relation.RelationName,
            UpdateMessage update => update.Relation.RelationName,
            DeleteMessage delete => delete.Relation.RelationName,
            _ => null
        };

        if (tableName == null)
        {
            logger.LogWarning("Unable to determine table name from replication message");
            return;
        }

        logger.LogDebug("{Operation} detected in table: {TableName}", operationType, tableName);

        var handlers = handlerRegistry.GetHandlers(tableName).ToList();
        if (handlers.Count == 0)
        {
            logger.LogDebug("Table {TableName} has no registered handlers, skipping notification", tableName);
            return;
        }

        // Fields are only read when some handler exists, since reading consumes the row values
        // from the stream; they are read once per message and reused for later claims.
        _currentMessageFields ??= await ExtractAllFieldsAsync(message);
        // Each claim's handlers get their own copy, so changes one handler makes to Fields do not
        // reach the next claim.
        var fields = new Dictionary<string, object>(_currentMessageFields, StringComparer.OrdinalIgnoreCase);

        var context = new EntityChangeContext
        {
            TableName = tableName,
            OperationType = operationType,
            Fields = fields
        };

        // Each handler's failure is caught on its own, so later handlers still run, and these
        // errors never reach the claim loop's catch.
        foreach (var handler in handlers)
        {
            try
            {
                await handler.HandleChangeAsync(context, serviceProvider);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error in handler {HandlerType} for {Operation} on table {TableName}",
                    handler.GetType().Name, operationType, tableName);
            }
        }
    }

    private static async Task<Dictionary<string, object>> ExtractAllFieldsAsync(PgOutputReplicationMessage message)
    {
        var fields = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        // Updates expose only the new row; key deletes carry only the key columns, while full
        // deletes carry the old row.
        var tuple = message switch
        {
            InsertMessage insert => insert.NewRow,
            UpdateMessage update => update.NewRow,
            KeyDeleteMessage delete => delete.Key,
            FullDeleteMessage full => full.OldRow,
            _ => null
        };

        // Other delete forms yield an empty dictionary, and handlers still run with no fields.
        if (tuple == null) return fields;

        await foreach (var replicationValue in tuple)
        {
            var fieldName = replicationValue.GetFieldName();
            try
            {
                var value = await replicationValue.Get();
                // Names are compared without case, so a later column whose name differs only in
                // case replaces the earlier value.
                fields[fieldName] = value;
            }
            catch
            {
                // Field may be unchanged/toasted — skip it
            }
        }

        return fields;
    }
}
