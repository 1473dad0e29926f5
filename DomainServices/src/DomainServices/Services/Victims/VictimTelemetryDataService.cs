/*
 * Stores and reads victim telemetry JSON rows keyed by a telemetry id, and acts as their
 * administrative add, edit, delete and export entry point. Add and Edit open a shared data-context
 * scope and hand the contract to the synchronization subservice, wrapping the caller's sync params
 * in a params object built with true. DeleteMany removes matching rows directly through the
 * repository and then asks the subservice to publish a single delete event. Reads go straight to
 * the repository and map entities to VictimTelemetryDataContract.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Victims;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Victims;

public class VictimTelemetryDataService : IVictimTelemetryDataService, ISynchronizedAdministrativeEntityService<VictimTelemetryDataContract, VictimTelemetryDataContract, ListIdsContract>, Interfaces.Administration.Common.IAddableEntityService<VictimTelemetryDataContract>, DomainServices.Interfaces.Administration.Common.IEditableEntityService<VictimTelemetryDataContract>
{
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.VictimTelemetryData> victimTelemetryDataRepository;

    private readonly Framework.DataAccess.DataContext.IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;

    private readonly DomainServices.Interfaces.Synchronization.Administration.IVictimTelemetryDataSynchronizationSubservice synchronizationSubservice;

    public VictimTelemetryDataService(Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.VictimTelemetryData> victimTelemetryDataRepository, Framework.DataAccess.DataContext.IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider, DomainServices.Interfaces.Synchronization.Administration.IVictimTelemetryDataSynchronizationSubservice synchronizationSubservice)
    {
        this.victimTelemetryDataRepository = victimTelemetryDataRepository;
        this.dataContextProvider = dataContextProvider;
        this.synchronizationSubservice = synchronizationSubservice;
    }

    public async System.Threading.Tasks.Task<DomainServices.Contracts.Common.AddOperationResultContract> Add(DomainServices.Contracts.Victims.VictimTelemetryDataContract addContract, DomainServices.Contracts.Synchronization.Common.SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        // The using declaration keeps the scope alive until the method returns, so the awaited
        // subservice Add runs while it is open.
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        // The subservice result is cast to Entity only to read its Id, which becomes the returned
        // add result.
        return new DomainServices.Contracts.Common.AddOperationResultContract(((DomainModel.Common.Entities.Abstractions.Entity)await synchronizationSubservice.Add(addContract, new DomainServices.Contracts.Synchronization.Common.SynchronizationCreationParams(syncedEntityParams, true))).Id);
    }

    public async System.Threading.Tasks.Task<DomainServices.Contracts.Common.OperationResultContract> Edit(DomainServices.Contracts.Victims.VictimTelemetryDataContract editContract, DomainServices.Contracts.Synchronization.Common.SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        await synchronizationSubservice.Update(editContract, new DomainServices.Contracts.Synchronization.Common.SynchronizationModificationParams(syncedEntityParams, true));
        // Success is reported as soon as Update returns, so failures reach the caller only as
        // exceptions.
        return new DomainServices.Contracts.Common.OperationResultContract(success: true);
    }

    public async System.Threading.Tasks.Task<DomainServices.Contracts.Common.OperationResultContract> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract, System.DateTime? dateDeleted = default(System.DateTime?))
    {
        // Loads the rows whose Id is in deleteContract.Ids; ids with no matching row produce
        // nothing to delete.
        System.Collections.Generic.List<DomainModel.Entitites.VictimTelemetryData> victimTelemetryDatas = System.Linq.Enumerable.ToList(victimTelemetryDataRepository.GetMany((DomainModel.Entitites.VictimTelemetryData e) => deleteContract.Ids.Contains(e.Id)));
        await victimTelemetryDataRepository.DeleteRangeAsync(victimTelemetryDatas);
        // The event is published only when at least one row was found. It carries the full
        // requested id list and the SiteId of the first loaded row. For example, with ids A, B and
        // C where only A and B exist, both are deleted and the event lists A, B and C.
        if (System.Linq.Enumerable.Any(victimTelemetryDatas))
        {
            // A null dateDeleted falls back to the current UTC time.
            await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? System.DateTime.UtcNow, System.Linq.Enumerable.First(victimTelemetryDatas).SiteId);
        }
        return new DomainServices.Contracts.Common.OperationResultContract(success: true);
    }

    public async System.Threading.Tasks.Task<DomainServices.Contracts.Victims.VictimTelemetryDataContract> GetVictimTelemetryData(string telemetryId)
    {
        // Returns null for a null or empty id and also when no row has that TelemetryId.
        if (!string.IsNullOrEmpty(telemetryId))
        {
            DomainModel.Entitites.VictimTelemetryData victimTelemetryData = await victimTelemetryDataRepository.GetFirstOrDefaultAsync(s => s.TelemetryId == telemetryId);
            if (victimTelemetryData != null)
            {
                return new DomainServices.Contracts.Victims.VictimTelemetryDataContract
                {
                    TelemetryId = telemetryId,
                    TelemetryDataJson = victimTelemetryData.TelemetryDataJson
                };
            }
        }
        return null;
    }

    public async System.Threading.Tasks.Task<System.Collections.Generic.IList<DomainServices.Contracts.Victims.VictimTelemetryDataContract>> GetEntitesToExport(System.Collections.Generic.List<System.Guid> entityIds = null)
    {
        // When entityIds is null or empty, every row is exported.
        System.Linq.IQueryable<DomainModel.Entitites.VictimTelemetryData> query = victimTelemetryDataRepository.GetAll();
        if (entityIds != null && System.Linq.Enumerable.Any(entityIds))
        {
            // The filter stays part of the IQueryable, so it is applied only when ToListAsync runs
            // the query.
            query = System.Linq.Queryable.Where(query, (s) => entityIds.Contains(s.Id));
        }
        // The query executes once, asynchronously, here, and each row is mapped through the
        // contract's entity constructor.
        return await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.ToListAsync(System.Linq.Queryable.Select(query, (s) => new DomainServices.Contracts.Victims.VictimTelemetryDataContract(s)));
    }
}
