/*
 * Master-side management of registered clients and their queues. It enables document archive,
 * offline and session consuming per client name or with no client, disables each per client, and
 * enables heartbeat consuming. It also registers, edits and deletes clients, creates and binds
 * their queues, and answers queries about clients, activity and versions. Queue operations name
 * clients by string, while edit, delete, activity, reset and version calls use a Guid id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Internal
{
    public interface ISynchronizationMasterClientsSubservice
    {
        /// <summary>
        /// Each Enable and Disable consuming pair takes a client name.
        /// </summary>
        Task EnableDocumentArchiveConsuming(
            string clientName);

        Task EnableOfflineConsuming(
            string clientName);

        Task EnableSessionConsuming(
            string clientName);

        Task DisableDocumentArchiveConsuming(
            string clientName);

        Task DisableOfflineConsuming(
            string clientName);

        Task DisableSessionConsuming(
            string clientName);

        /// <summary>
        /// Overloads that take no client name argument.
        /// </summary>
        Task EnableDocumentArchiveConsuming();

        Task EnableOfflineConsuming();

        Task EnableSessionConsuming();

        Task EnableHeartbeatConsuming();

        Task RegisterClient(
            SynchronizationClientDataContract synchronizationClientDataContract);

        /// <summary>
        /// unbind defaults to false, so the call binds unless a caller sets it to true.
        /// </summary>
        Task BindQueueToHeaderExchange(
            string exchange,
            string queue,
            List<string> headers,
            bool unbind = false
        );

        Task EditClient(
            Guid clientId,
            SynchronizationClientDataContract synchronizationClientDataContract);

        Task DeleteClient(
            Guid clientId);

        Task DeleteClientQueues(
            string clientName);

        Task<List<SynchronizationClientDataContract>> GetRegisteredClients();

        /// <summary>
        /// Returns a SynchronizationClientsChangesResult for one mission id.
        /// </summary>
        Task<SynchronizationClientsChangesResult> GetClientsSynchronizationChangesForMission(
            Guid missionId);

        Task UpdateClientLastActivityDate(
            string clientName,
            DateTime date);

        /// <summary>
        /// The nullable result leaves room for a client with no publish date.
        /// </summary>
        Task<DateTime?> GetClientLastPublishDate(
            string clientName);

        Task<SynchronizationClientDataContract> GetClient(
            string clientName);

        Task<bool> IsClientActive(Guid clientId);

        /// <summary>
        /// Bulk delete by ListIdsContract returns an OperationResultContract, while DeleteClient by
        /// a single id returns no result.
        /// </summary>
        Task<OperationResultContract> DeleteClients(
            ListIdsContract deleteContract);

        Task DeleteAllClients();

        Task<List<SynchronizationClientGridContract>> GetRegisteredClientsForGrid();

        Task CreateClientSynchronizationMainQueues(
            string clientName);

        /// <summary>
        /// unbind defaults to false for both main and session queue binding.
        /// </summary>
        Task BindClientSynchronizationMainQueues(
            string clientName, bool unbind = false);

        Task BindClientSynchronizationSessionQueues(
            string clientName, bool unbind = false);
        /// <summary>
        /// global:: makes Common.Enums resolve from the root namespace instead of from any
        /// enclosing namespace.
        /// </summary>
        Task ChangeClientSyncState(string name, global::Common.Enums.ClientGenerateEventsModeEnum mode);
        Task EmitResetClientDataBaseEvent(
            Guid clientId
        );
        /// <summary>
        /// The nullable Version covers a client with no known version.
        /// </summary>
        Task<Version?> GetClientVersion(Guid clientId);
    }
}
