/*
 * Client-side synchronization: starts the client connection, checks master connectivity and
 * updates progress. It also reads, switches and sets the client mode and deletes the broker
 * connection.
 */
using System.Threading.Tasks;
using Common.Enums;
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationClientService
{
    Task InitializeClientConnection();

    Task CheckForMasterConnectivity();

    Task UpdateSynchronizationProgress();
    Task ChangeSynchronizationClientMode();
    SynchronizationClientModeContract GetSynchronizationClientMode();
    Task SetSynchronizationClientMode(SynchronizationClientModeEnum mode);
    Task DeleteRabbitConnection();
}
