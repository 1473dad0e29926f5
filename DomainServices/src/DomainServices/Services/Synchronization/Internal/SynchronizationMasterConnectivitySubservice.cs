/*
 * Checks whether the master can reach the message broker and records the last date a broker
 * connection was seen. Each check builds a fresh checker strategy, online or offline, from the
 * connection state service's current answer, and passes it this instance and the shared
 * collaborators. The last connection date goes into the first master row in the database and is
 * also cached in a static field shared by all instances. Dropping the connection first marks the
 * state as disconnected, then removes the provider's connection.
 */
using System;
using System.Threading.Tasks;
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;
using DomainServices.Services.Synchronization.Internal.SynchronizationMasterConnectivityCheckerStrategies;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums;


namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMasterConnectivitySubservice : BaseSynchronizationConnectivitySubservice, ISynchronizationMasterConnectivitySubservice
{
    private readonly ISynchronizationRabbitProvider synchronizationRabbitProvider;
    private readonly ISynchronizationMasterConnectionStateService synchronizationMasterConnectionStateService;
    private readonly IRepository<SynchronizationMaster> synchronizationMasterRepository;

    /// <summary>
    /// Static, so one value is shared by every instance in the process. It stays null until a save
    /// reaches the database, and it is never loaded back from there.
    /// </summary>
    private static DateTime? lastBrokerConnectionDateSavedToDatabase;

    public SynchronizationMasterConnectivitySubservice(
        ISynchronizationRabbitProvider synchronizationRabbitProvider,
        ISynchronizationMasterConnectionStateService synchronizationMasterConnectionStateService,
        IRepository<SynchronizationMaster> synchronizationMasterRepository)
        : base(synchronizationMasterConnectionStateService)
    {
        this.synchronizationRabbitProvider = synchronizationRabbitProvider;
        this.synchronizationMasterConnectionStateService = synchronizationMasterConnectionStateService;
        this.synchronizationMasterRepository = synchronizationMasterRepository;
    }

 

    public override async Task CheckForConnectivity()
    {
        // A new strategy is picked on every call, so a state change between two calls switches the
        // check to the other strategy.
        var strategy = GetValidConnectivityCheckerStrategy();
        await strategy.CheckConnectivity();
    }

    protected override async Task SaveLastBrokerConnectionDateToDatabase(DateTime? lastConnectionBrokerDate)
    {
        // Only the first master row is read. When there is no row, or its state is
        // ConnectionNotAvailable, nothing is written and the cached date keeps its old value.
        var synchronizationMasterEntity = await synchronizationMasterRepository.GetFirstOrDefaultAsync();
        if (synchronizationMasterEntity != null && synchronizationMasterEntity.State!= SynchronizationMasterStateEnum.ConnectionNotAvailable)
        {
            synchronizationMasterEntity.LastQueueBrokerDate = lastConnectionBrokerDate;
            await synchronizationMasterRepository.UpdateAsync(synchronizationMasterEntity);
            // The cache is set only after UpdateAsync returns, so a failed update leaves the
            // previous cached value in place.
            lastBrokerConnectionDateSavedToDatabase = lastConnectionBrokerDate;
        }
    }

    private IConnectivityCheckerStrategy GetValidConnectivityCheckerStrategy()
    {
        if (synchronizationMasterConnectionStateService.IsConnected())
        {
            return new OnlineSynchronizationMasterConnectivityCheckerStrategy(this, synchronizationMasterConnectionStateService, synchronizationRabbitProvider);
        }
        else
        {
            return new OfflineSynchronizationMasterConnectivityCheckerStrategy(this, synchronizationRabbitProvider, synchronizationMasterConnectionStateService);
        }
    }

    protected override Task<DateTime?> GetLastBrokerConnectionDateToDatabase()
    {
        // Returns the cached static value without querying the database.
        return Task.FromResult(lastBrokerConnectionDateSavedToDatabase);
    }

    public override async Task DeleteRabbitConnection()
    {
        // The stored connection state is set to false before the provider's connection is deleted.
        await synchronizationMasterConnectionStateService.UpdateConnectionState(false);
        synchronizationRabbitProvider.DeleteConnection();
    }
}
