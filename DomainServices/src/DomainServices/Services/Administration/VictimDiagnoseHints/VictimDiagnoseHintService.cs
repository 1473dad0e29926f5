/*
 * Manages victim diagnose hints. Reads go straight to the repository. Creation and edits are
 * handed to a synchronization subservice inside a shared data context scope. Deletion removes
 * matching rows through the repository and then publishes a delete event through that same
 * subservice. CreateGetAllQuery is the base query for the unique-value listing and the export,
 * which both project entities into contracts before materializing.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.VictimDiagnoseHints;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.VictimDiagnoseHints;

public class VictimDiagnoseHintService : IVictimDiagnoseHintService
{
    private readonly IRepository<VictimDiagnoseHint> victimDiagnoseHintRepository;
    private readonly IVictimDiagnoseHintSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public VictimDiagnoseHintService(
        IRepository<VictimDiagnoseHint> victimDiagnoseHintRepository,
        IVictimDiagnoseHintSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider
    )
    {
        this.victimDiagnoseHintRepository = victimDiagnoseHintRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }
    
    /// <summary>
    /// Sorting by Text happens before the projection, so the list is alphabetical; the query runs
    /// synchronously when ToList is called.
    /// </summary>
    public List<GetVictimHintContract> GetAll()
    {
        return victimDiagnoseHintRepository
            .GetAll()
            .OrderBy(x => x.Text)
            .Select(v => new GetVictimHintContract(v))
            .ToList();
    }

    public async Task<AddOperationResultContract> Add(
        VictimDiagnoseHintFormInputContract addContract,
        SynchronizedEntityCreationParams? syncedEntityParams = null
    )
    {
        // The scope stays open until the awaited subservice call finishes and the using block
        // exits.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var entity = await synchronizationSubservice
                .Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
            // This method never returns a failed result; any error from the subservice propagates
            // as an exception.
            return new AddOperationResultContract(entity.Id, true, "");
        }
    }

    public async Task<OperationResultContract> Edit(
        VictimDiagnoseHintFormInputContract editContract,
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
    /// Ids that match no stored hint are ignored. Example: with Ids {A, B, C} where only A and B
    /// exist, two rows are removed. The event still carries the whole contract, all three ids, and
    /// is tagged with the SiteId of whichever hint was loaded first.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        var victimDiagnoseHints = victimDiagnoseHintRepository
            .GetMany(e => deleteContract.Ids.Contains(e.Id))
            .ToList();
        
        victimDiagnoseHintRepository.DeleteRange(victimDiagnoseHints);
        
        // When nothing matched, no event is published, yet the call still reports success; a null
        // dateDeleted falls back to the current UTC time.
        if (victimDiagnoseHints.Any())
            await synchronizationSubservice
                .PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, victimDiagnoseHints.First().SiteId);
        
        return new OperationResultContract(true, "");
    }

    public IQueryable<VictimDiagnoseHint> CreateGetAllQuery()
    {
        return victimDiagnoseHintRepository
            .GetAll();
    }

    /// <summary>
    /// AsNoTracking and the anonymous projection load only Id and Text, without change tracking.
    /// Each row becomes one contract whose value list holds just its text. The null-forgiving
    /// operator only silences the compiler, so a null Text would still enter the list.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var victimDiagnoseHints = await CreateGetAllQuery()
            .AsNoTracking()
            .Select(x => new
            {
                x.Id,
                x.Text
            })
            .ToListAsync();

        return victimDiagnoseHints
            .Select(x => new UniqueValueContract(
                x.Id,
                new List<string> { x.Text!}
            )).ToList();
    }
    
    /// <summary>
    /// A null or empty id list exports every hint. Otherwise the filter is added to the query so
    /// only the listed ids are fetched.
    /// </summary>
    public async Task<IList<VictimDiagnoseHintFormInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        var query = CreateGetAllQuery();
        if (entityIds != null && entityIds.Any())
            query = query.Where(e => entityIds.Contains(e.Id));
        return await query.Select(s => new VictimDiagnoseHintFormInputContract(s)).ToListAsync();
    }
}
