/*
 * Sets up the message-broker objects the master side needs, through two public entry points that
 * each hand off to one private step. InitializeDistributedBrokerData declares the heartbeat header
 * exchange and a queue of the same name, then binds that queue to it with the primary node name as
 * its header. InitializeBrokerData declares the main header exchanges for traffic between master
 * and clients, then reads the registered clients and creates and binds queues for each one. The
 * class keeps no state of its own beyond its three injected collaborators, and any exception from
 * the broker or database reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common;
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization.Internal;
using Framework.DataAccess.DataContext.Repositories;
using System.Linq;
using DomainServices.Services.Synchronization.Helpers;
using Common.Enums;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Interfaces.Synchronization.Internal.Management;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMasterConnectionSubservice : ISynchronizationMasterConnectionSubservice
{
    private readonly ISynchronizationRabbitProvider synchronizationRabbitProvider;
    private readonly ISynchronizationMasterClientsManager synchronizationMasterClientsManager;
    private readonly ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice;

    public SynchronizationMasterConnectionSubservice(
        ISynchronizationMasterClientsManager synchronizationMasterClientsManager, ISynchronizationRabbitProvider synchronizationRabbitProvider,
        ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice)
    {
        this.synchronizationMasterClientsManager = synchronizationMasterClientsManager;
        this.synchronizationRabbitProvider = synchronizationRabbitProvider;
        this.synchronizationMasterClientsSubservice = synchronizationMasterClientsSubservice;
    }

    public async Task InitializeDistributedBrokerData()
    {
        await CreateDistributedExchanges();
    }

    /// <summary>
    /// Any failure is passed on to the caller, so a broker that is down does not leave this step
    /// unfinished unnoticed.
    /// </summary>
    private async Task CreateDistributedExchanges()
    {
        try
        {
            // create header exchanges for distributed comunication between replicas
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetSystemHeartbeatExchangeName());
            // Creare coada pentru master heartbeat
            await synchronizationRabbitProvider.CreateSingelConsumerLimitedQueue(SynchronizationNamingHelper.GetSystemHeartbeatExchangeName(), 250);
            // bind coada pentru master heartbeat
            await synchronizationMasterClientsSubservice.BindQueueToHeaderExchange(SynchronizationNamingHelper.GetSystemHeartbeatExchangeName(),
                SynchronizationNamingHelper.GetSystemHeartbeatExchangeName(), new List<string>() { SynchronizationNamingHelper.GetPrimaryNodeName() });


        }
        catch (Exception)
        {
            throw;
        }
    }

    public async Task InitializeBrokerData()
    {
            await CreateMissingMainExchanges();
    }

    /// <summary>
    /// Exchanges come before the client queues because binding a queue needs its exchange to exist
    /// already. Any exception stops the loop and is passed on to the caller.
    /// </summary>
    private async Task CreateMissingMainExchanges()
    {
        try
        {
            // create header exchanges for communication between master and clients
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName());
            // Each exchange is declared as non-auto-delete, so it stays on the broker when its
            // last binding goes.
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName());
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetApiResourceUpdateExchangeName());
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetToClientsHeaderExchangeName());
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetToMasterHeaderExchangeName());
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetDocsToClientsHeaderExchangeName());
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetDocsToMasterHeaderExchangeName());

            // Two separate nack exchanges are declared, one for the master side and one for the
            // clients side.
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetMasterNackHeaderExchangeName());
            await synchronizationRabbitProvider.CreateNonAutoDeleteHeaderExchange(SynchronizationNamingHelper.GetClientsNackHeaderExchangeName());


            // Read creted clients from Master Database  
            List<SynchronizationClientGridContract> synchronizationClients = await synchronizationMasterClientsManager
                .GetSynchronizationClientsDataForGrid();

            foreach (SynchronizationClientGridContract client in synchronizationClients)
            {
                // create queues for each client
                var clientVersion = string.IsNullOrEmpty(client.VersionNumber)
                            ? new Version(0, 0, 0, 0)
                            : new Version(client.VersionNumber);

                if (clientVersion >= ApplicationHelper.MinSyncVersion && clientVersion <= ApplicationHelper.VersionNumber)
                {
                    // Both branches create the same queues and make the same two bindings; they
                    // differ only in which binding comes first.
                    await synchronizationMasterClientsSubservice.CreateClientSynchronizationMainQueues(client.Name);
                    await synchronizationMasterClientsSubservice.BindClientSynchronizationMainQueues(client.Name);
                    await synchronizationMasterClientsSubservice.BindClientSynchronizationSessionQueues(client.Name);
                }
                else
                {
                    // create and bind in same time,to the session exchange , to prevent losing the 'UnregisterClientEvent'
                    await synchronizationMasterClientsSubservice.CreateClientSynchronizationMainQueues(client.Name);

                    await synchronizationMasterClientsSubservice.BindClientSynchronizationSessionQueues(client.Name);
                    await synchronizationMasterClientsSubservice.BindClientSynchronizationMainQueues(client.Name);
                }
            }

         }
        catch (Exception)
        {
            throw;
        }
    }
}
