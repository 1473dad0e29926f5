/*
 * Manages victim observation hints: listing, creation, editing, deletion, unique-value lookup and
 * export. Creation and edits run inside a shared data context scope and are delegated to a
 * synchronization subservice. Deletion goes through the repository first, then notifies that
 * subservice with a delete event. CreateGetAllQuery supplies the unfiltered query that the
 * unique-value and export methods build on.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.VictimObservationHints;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.VictimObservationHints;

public class VictimObservationHintService : IVictimObservationHintService
{
    private readonly IRepository<VictimObservationHint> victimObservationHintRepository;
    private readonly IVictimObservationHintSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public VictimObservationHintService(
        IRepository<VictimObservationHint> victimObservationHintRepository,
        IVictimObservationHintSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider
    )
    {
        this.victimObservationHintRepository = victimObservationHintRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }
    
    /// <summary>
    /// Results are ordered by Text and materialized synchronously with ToList.
    /// </summary>
    public List<GetVictimHintContract> GetAll()
    {
        return victimObservationHintRepository
            .GetAll()
            .OrderBy(x => x.Text)
            .Select(v => new GetVictimHintContract(v))
            .ToList();
    }

    public async Task<AddOperationResultContract> Add(
        VictimObservationHintFormInputContract addContract,
        SynchronizedEntityCreationParams? syncedEntityParams = null
    )
    {
        // Disposing the scope at the end of the using block happens only after the awaited Add
        // completes.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var entity = await synchronizationSubservice
                .Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
            // Only a successful result with an empty message is ever returned; subservice failures
            // surface as exceptions.
            return new AddOperationResultContract(entity.Id, true, "");
        }
    }

    public async Task<OperationResultContract> Edit(
        VictimObservationHintFormInputContract editContract,
        SynchronizedEntityModificationParams? syncedEntityParams = null
    )
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var syncedEntityPropsParams =
                new SynchronizationModificationParams(syncedEntityParams, true);
            await synchronizationSubservice.Update(editContract, syncedEntityPropsParams);
            return new OperationResultContract(true, "");
        }
    }
    
    /// <summary>
    /// Unknown ids are skipped silently. Example: Ids {X, Y} where only X exists removes one row,
    /// but the published event carries both ids from the contract and X's SiteId. The event is sent
    /// only if at least one hint was found.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        var victimObservationHints = victimObservationHintRepository
            .GetMany(e => deleteContract.Ids.Contains(e.Id))
            .ToList();
        
        victimObservationHintRepository.DeleteRange(victimObservationHints);
        
        if (victimObservationHints.Any())
            await synchronizationSubservice
                .PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, victimObservationHints.First().SiteId);
        
        return new OperationResultContract(true, "");
    }

    public IQueryable<VictimObservationHint> CreateGetAllQuery()
    {
        return victimObservationHintRepository
            .GetAll();
    }

    /// <summary>
    /// Entities are read untracked and projected to Id and Text only. Each row is then wrapped as a
    /// contract with a one-item list of its text; the "!" does not stop a null Text from being
    /// added.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var victimObservationHints = await CreateGetAllQuery()
            .AsNoTracking()
            .Select(x => new
            {
                x.Id,
                x.Text
            })
            .ToListAsync();

        return victimObservationHints
            .Select(x => new UniqueValueContract(
                x.Id,
                new List<string> { x.Text!}
            )).ToList();
    }
    
    /// <summary>
    /// The null-or-empty check sits inside the Where lambda, so it becomes part of the query
    /// expression. A null or empty list matches every hint; otherwise only hints whose Id is listed
    /// are exported.
    /// </summary>
    public async Task<IList<VictimObservationHintFormInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        return await CreateGetAllQuery()
            .Where(s => entityIds == null || !entityIds.Any() || entityIds.Contains(s.Id))
            .Select(s => new VictimObservationHintFormInputContract(s)).ToListAsync();
    }
}
