/*
 * Applies a client's mission-access settings inside one database transaction. It copies the access
 * flags from the contract onto the synchronization client record and makes the stored department
 * station rows match the contract's IDs. It then has the mission, landmark object and document
 * archive services refresh their settings from the same contract, and finally sets the client's
 * mode from IsAlwaysOffline. The transaction is opened on the context from the data context
 * provider and is committed only after every step has finished. When department mission access is
 * on, the station IDs that remain are passed to the session manager so that it logs out users
 * outside those departments.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization.DepartmentStations;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Security.Sessions;
using DomainServices.Services.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums;
using System.Linq;
using DomainModel;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Internal;

/// <summary>
/// Implements ISynchronizationClientMissionAccessSubservice, and Process is its only public method.
/// </summary>
internal class SynchronizationClientAvailableDepartmentStationSubservice : ISynchronizationClientMissionAccessSubservice
{
    private readonly ILandmarkObjectShareService landmarkObjectShareService;
    private readonly ISynchronizationClientMissionStateManager synchronizationClientMissionStateManager;
    private readonly ISynchronizationClientService synchronizationClientService;
    private readonly IRepository<DomainModel.Entitites.SynchronizationClient> synchronizationClientRepository;
    private readonly IRepository<SynchronizationClientAvailableDepartmentStation>
        synchronizationClientAvailableDepartmentStationRepository;

    private readonly IDocumentArchiveShareService documentArchiveShareService;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IUserSessionManager userSessionManager;

    public SynchronizationClientAvailableDepartmentStationSubservice(
        ILandmarkObjectShareService landmarkObjectShareService,
        ISynchronizationClientMissionStateManager synchronizationClientMissionStateManager,
        ISynchronizationClientService synchronizationClientService,
        IRepository<DomainModel.Entitites.SynchronizationClient> synchronizationClientRepository,
        IRepository<SynchronizationClientAvailableDepartmentStation>
            synchronizationClientAvailableDepartmentStationRepository, IDocumentArchiveShareService documentArchiveShareService, IDataContextProvider<DataEntitiesContext> dataContextProvider, IUserSessionManager userSessionManager)
    {
        this.landmarkObjectShareService = landmarkObjectShareService;
        this.synchronizationClientMissionStateManager = synchronizationClientMissionStateManager;
        this.synchronizationClientService = synchronizationClientService;
        this.synchronizationClientRepository = synchronizationClientRepository;
        this.synchronizationClientAvailableDepartmentStationRepository =
            synchronizationClientAvailableDepartmentStationRepository;
        this.documentArchiveShareService = documentArchiveShareService;
        this.dataContextProvider = dataContextProvider;
        this.userSessionManager = userSessionManager;
    }

    /// <summary>
    /// Steps run one after another. If any step throws, the later steps are skipped and nothing is
    /// committed.
    /// </summary>
    public async Task Process(SynchronizationSetClientMissionAccessContract contract)
    {

        var context = dataContextProvider.Get();

        using (var transaction = await context.Database.BeginTransactionAsync())
        {
            try
            {
                await UpdateSynchronizationClient(contract);
                await SetAvailableDepartmentStations(contract);



                await synchronizationClientMissionStateManager
                    .RefreshMissionSynchronizationSettings(contract);
                await landmarkObjectShareService
                    .RefreshLandmarkObjectSettings(contract);

                await documentArchiveShareService
                    .RefreshDocumentArchiveSettings(contract);
                
                await UpdateSyncMode(contract);
                // Reached only when every awaited step before it completed without throwing.
                await transaction.CommitAsync();
            }
            catch (Exception e)
            {
                // Any failure rolls the whole transaction back and the exception is passed on
                // to the caller.
                transaction.Rollback();
                throw;
            }
        }
    }

    /// <summary>
    /// Loads the first synchronization client row and overwrites its five access flags with the
    /// contract's values.
    /// </summary>
    private async Task UpdateSynchronizationClient(SynchronizationSetClientMissionAccessContract contract)
    {
        var synchronizationClient =
            await synchronizationClientRepository
                .GetFirstOrDefaultAsync();
        // A missing row makes Process roll back the transaction and rethrow this exception.
        if (synchronizationClient is null)
        {
            throw new NullReferenceException("SynchronizationClient does not exist.");
        }

        synchronizationClient.IsAlwaysOffline = contract.IsAlwaysOffline;
        synchronizationClient.UseDepartmentMissionAccess = contract.UseDepartmentMissionAccess;
        synchronizationClient.AllowElsMissionSynchronization = contract.AllowElsMissionSynchronization;
        synchronizationClient.OnlyActiveMissionSynchronization = contract.OnlyActiveMissionSynchronization;
        synchronizationClient.FullSynchronization = contract.FullSynchronization;
        await synchronizationClientRepository.UpdateAsync(synchronizationClient);
    }

    /// <summary>
    /// True maps to AlwaysOffline and false to AutoOnlineOffline. No other mode is set from here.
    /// </summary>
    private async Task UpdateSyncMode(SynchronizationSetClientMissionAccessContract contract)
    {
        await synchronizationClientService.SetSynchronizationClientMode(contract.IsAlwaysOffline
            ? SynchronizationClientModeEnum.AlwaysOffline
            : SynchronizationClientModeEnum.AutoOnlineOffline);
    }

    /// <summary>
    /// Brings the stored rows in line with the contract by set difference, so rows that are stored
    /// and still requested stay untouched. Example: stored {A,B} and requested {B,C} gives delete
    /// {A}, add {C}, and B is kept.
    /// </summary>
    private async Task SetAvailableDepartmentStations(SynchronizationSetClientMissionAccessContract contract)
    {
        // A null ID list is treated as empty, which deletes every stored station row.
        var departmentStationIds = contract.DepartmentStationsIds ?? new List<Guid>();
        var entitiesInDatabase = await synchronizationClientAvailableDepartmentStationRepository.GetAll().ToListAsync();
        // This projection and the Except and Where results below are deferred LINQ queries over
        // the in-memory list. They are evaluated when they are enumerated, so the delete call does
        // not change them.
        var idsInDatabase = entitiesInDatabase.Select(x => x.DepartmentStationId);

        var idsToDelete = idsInDatabase.Except(departmentStationIds);
        // Except also drops duplicates, so an ID repeated in the contract adds only one row.
        var idsToAdd = departmentStationIds.Except(idsInDatabase);
        var entitiesToDelete = entitiesInDatabase.Where(x => idsToDelete.Contains(x.DepartmentStationId));

        await synchronizationClientAvailableDepartmentStationRepository.DeleteRangeAsync(entitiesToDelete);
        var entitiesToAdd = idsToAdd.Select(departmentStationId => new SynchronizationClientAvailableDepartmentStation()
        {
            DepartmentStationId = departmentStationId
        });

        await synchronizationClientAvailableDepartmentStationRepository.AddRangeAsync(entitiesToAdd);
        if (contract.UseDepartmentMissionAccess)
        {
            // Stored plus added IDs, minus the deleted ones, gives exactly the requested set. In
            // the example above, {A,B} ∪ {C} minus {A} = {B,C}.
            var idsOfDepartmentsToSkipLoggingOut = idsInDatabase.Union(idsToAdd).Except(idsToDelete).Distinct();
            // This runs inside Process's try block, so a failure here also rolls back the station
            // and flag changes.
            await userSessionManager.LogoutAllUsersExceptSpecificDepartments(contract.SynchronizationClientName, idsOfDepartmentsToSkipLoggingOut, "SynchronizationClient_ClientLostAccessToDepartment");
        }
    }
}
