/*
 * Manages which clients receive which missions on the master side, and triggers event generation
 * for active missions. Per-client enable and disable calls validate the client name and the
 * mission's existence before asking the clients manager to change membership. Grid data is passed
 * straight through from the clients manager. GenerateActiveMissionsData selects qualifying
 * missions and asks the events provider to generate events for each, timing the run with a
 * stopwatch logger.
 */
using Common.Extensions;
using Common.Interfaces;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Synchronization;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventsProviders;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMasterMissionsSubservice : ISynchronizationMasterMissionsSubservice
{
    private readonly ISynchronizationMasterClientsManager synchronizationClientsManager;
    private readonly IRepository<Mission> missionsRepository;
    private readonly ISynchronizationMasterEventsProvider synchronizationMasterEventsProvider;
    private readonly IDateTimeProvider dateTimeProvider;
    private readonly ILogger logger;

    public SynchronizationMasterMissionsSubservice(ISynchronizationMasterClientsManager synchronizationClientsManager, IRepository<Mission> missionsRepository, ISynchronizationMasterEventsProvider synchronizationMasterEventsProvider, IDateTimeProvider dateTimeProvider, ILogger logger)
    {
        this.synchronizationClientsManager = synchronizationClientsManager;
        this.missionsRepository = missionsRepository;
        this.synchronizationMasterEventsProvider = synchronizationMasterEventsProvider;
        this.dateTimeProvider = dateTimeProvider;
        this.logger = logger;
    }

    public Task UpdateMissionClientState(SynchronizationClientStateContract stateContract)
    {
        return Task.CompletedTask;
    }

    public Task UpdateClientStateToSyncNonAckEvents(string clientName)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Both checks below run before any membership change, so an invalid call leaves client state
    /// untouched. A null or empty name throws ArgumentNullException. An unknown mission throws
    /// SynchronizationException.
    /// </summary>
    public async Task SynchronizeMissionForClient(string clientName, Guid missionId)
    {
        if (string.IsNullOrEmpty(clientName))
        {
            throw new ArgumentNullException(nameof(clientName));
        }

        if (!await missionsRepository.AnyAsync(a => a.Id == missionId))
        {
            throw new SynchronizationException($"Mission {missionId} not exist in database");
        }

        // Enabling is idempotent: a client already in the mission is only logged, and no second
        // enable is issued.
        if (!await synchronizationClientsManager.IsClientInMission(clientName, missionId))
        {
            await synchronizationClientsManager.EnableMissionSynchronization(clientName, missionId);
        }
        else
        {
            logger.WorkflowInfo($"Mission is already synchronized for the client. MissionId: {missionId}, ClientName: {clientName}.");
        }
    }

    /// <summary>
    /// Mirrors SynchronizeMissionForClient's validation. A client not in the mission is a silent
    /// no-op rather than an error.
    /// </summary>
    public async Task DisableMissionSynchronizationForClient(string clientName, Guid missionId)
    {
        if (string.IsNullOrEmpty(clientName))
        {
            throw new ArgumentNullException(nameof(clientName));
        }

        if (!await missionsRepository.AnyAsync(a => a.Id == missionId))
        {
            throw new SynchronizationException($"Mission {missionId} not exist in database");
        }

        if (await synchronizationClientsManager.IsClientInMission(clientName, missionId))
        {
            await synchronizationClientsManager.DisableMissionSynchronization(clientName, missionId);
        }
    }

    public async Task<List<SynchronizationClientGridMissionContract>> GetSynchronizationClientsMissionsDataForGrid(Guid clientId)
    {
        return await synchronizationClientsManager.GetSynchronizationClientsMissionsDataForGrid(clientId);
    }

    public async Task GenerateActiveMissionsData()
    {
        // The stopwatch collects timed entries during the run, and the summary is logged as info
        // once at the end.
        var st = new StopwatchPerformanceLoggerExtension(nameof(GenerateActiveMissionsData));
        var isActive = true;
        // A single false value is used for all three ELS flags, so a mission qualifies only if it
        // is not being deleted, not being taken over and not already taken over.
        var isElsNotBeingDeletedOrTakenover = false;
        // The current UTC time is read once, so every mission is compared against the same
        // instant.
        var currentUtcDate = dateTimeProvider.GetUtcNow();

        // The query keeps active missions whose end date is empty or strictly later than now. For
        // example, a mission ending exactly at currentUtcDate is excluded. The ids are
        // materialized with ToList before the loop begins.
        var missionsIds = missionsRepository
            .GetMany(x => x.IsActive == isActive &&
                            x.IsElsBeingDeleted == isElsNotBeingDeletedOrTakenover &&
                            x.IsElsBeingTakenover == isElsNotBeingDeletedOrTakenover &&
                            x.IsElsTakenover == isElsNotBeingDeletedOrTakenover &&
                            (x.EndDate == null || x.EndDate > currentUtcDate))
            .Select(x => x.Id).ToList();

        st.AddEntry($"after query mission ids: {missionsIds.Count}");

        foreach (var missionId in missionsIds)
        {
            // Each mission is handled in its own try, so one failing mission is logged and the
            // loop moves on to the rest.
            try
            {
                await synchronizationMasterEventsProvider.GenerateMissionEvents(missionId);
                st.AddEntry($"after GenerateMissionEvents for {missionId}");
            }
            catch (Exception e)
            {
                logger.Error(e, "");
            }
        }

        st.AddEntry($"after all GenerateMissionEvents");
        // The timing summary is logged even when some missions failed, since those exceptions were
        // caught inside the loop.
        logger.Info(st.Finish());
    }
}
