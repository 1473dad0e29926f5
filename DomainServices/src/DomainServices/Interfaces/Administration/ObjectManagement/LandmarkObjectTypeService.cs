/*
 * Serves landmark object types to administration screens. Reads go straight through the
 * repository, while add and edit are handed to the synchronization subservice inside a shared data
 * context scope. Deletion is soft: it stamps a delete date on the chosen rows, saves them and
 * publishes a delete event. Rows with a system type count as predefined, so deletion refuses them
 * and export leaves them out. The uniqueness check, unique values and export all ignore rows that
 * carry a delete date.
 */
using Common.Enums.EntityEnums;
using Contracts.Administration.ObjectManagement;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;


namespace DomainServices.Interfaces.Administration.ObjectManagement;

public class LandmarkObjectTypeService : ILandmarkObjectTypeService
{
    private readonly IRepository<LandmarkObjectType> landmarkObjectTypeRepository;
    private readonly ILandmarkObjectTypeSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly ILocalizationProvider localizationProvider;

    public LandmarkObjectTypeService(
        IRepository<LandmarkObjectType> landmarkObjectRepository,
        ILandmarkObjectTypeSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ILocalizationProvider localizationProvider)
    {
        this.landmarkObjectTypeRepository = landmarkObjectRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
        this.localizationProvider = localizationProvider;
    }

    /// <inheritdoc />
    public async Task<List<LandmarkObjectTypeGridContract>> GetAll()
    {
        return await landmarkObjectTypeRepository.GetAll()
            .Include(x => x.Symbol)
            .Where(x => x.DeleteDate == null)
            .Select(x => new LandmarkObjectTypeGridContract(x, localizationProvider))
            .ToListAsync();
    }

    /// <inheritdoc />
    public async Task<LandmarkObjectTypeGridContract> GetSingle(Guid id)
    {
        // Unlike GetAll, this does not filter out soft-deleted rows. SingleAsync throws when no
        // row has the id.
        return await landmarkObjectTypeRepository.GetMany(x => x.Id == id)
            .Include(x => x.Symbol)
            .Select(x => new LandmarkObjectTypeGridContract(x, localizationProvider))
            .SingleAsync();
    }

    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        var landmarkObjectTypes = await landmarkObjectTypeRepository
            .GetMany(e => deleteContract.Ids.Contains(e.Id))
            .ToListAsync();

        // This check runs before anything is changed. A single predefined id in the batch aborts
        // the whole delete, and no row is updated.
        if (landmarkObjectTypes.Any(x => x.SystemType != null))
        {
            throw new InvalidOperationException("Cannot delete predefined LandmarkObjectType.");
        }

        // When no id matches a row, nothing is saved and no event is published, yet the call still
        // reports success.
        if (landmarkObjectTypes.Any())
        {
            // One timestamp is shared by every row and by the event, so they carry the same delete
            // date. The current UTC time is used only when the caller passes none.
            var deleteDate = dateDeleted ?? DateTime.UtcNow;
            landmarkObjectTypes.ForEach(d => d.DeleteDate = deleteDate);

            await landmarkObjectTypeRepository.UpdateRangeAsync(landmarkObjectTypes);

            // The event carries the contract as received, so it includes ids that matched no row.
            // The site id is read from the first loaded row only.
            await synchronizationSubservice.PublishDeleteEvent(
                deleteContract,
                deleteDate,
                landmarkObjectTypes.First().SiteId
            );
        }

        return new OperationResultContract(true, "");
    }

    public async Task<AddOperationResultContract> Add(
        LandmarkObjectTypeFormInputContract addContract,
        SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        // The scope is disposed only after the subservice finishes, so its data work shares one
        // context for the whole add.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var result = await synchronizationSubservice.Add(
                addContract,
                new SynchronizationCreationParams(syncedEntityParams, true)
            );

            return new AddOperationResultContract(result.Id);
        }
    }

    public async Task<OperationResultContract> Edit(
        LandmarkObjectTypeFormInputContract editContract,
        SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        // Same scoping as Add: the update runs through the subservice inside one shared context.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await synchronizationSubservice.Update(
                editContract,
                new SynchronizationModificationParams(syncedEntityParams, true)
            );

            return new OperationResultContract(true, "");
        }
    }

    public async Task<LandmarkObjectTypeFormInputContract> GetEditForm(Guid id)
    {
        // The row is loaded by id without checking its delete date, so soft-deleted types can
        // still be opened for editing.
        var landmarkObjectType = await landmarkObjectTypeRepository.GetSingleByIdAsync(id);

        var contract = new LandmarkObjectTypeFormInputContract();
        contract.FillFromEntity(landmarkObjectType);

        return contract;
    }

    /// <inheritdoc />
    public async Task<bool> DoesLandmarkObjectTypeExist(LandmarkObjectTypeExistsInputContract contract)
    {
        // Only the input name is trimmed; stored names are compared as stored. The row with
        // ExcludeId is skipped, so an edited type does not clash with its own name.
        return await landmarkObjectTypeRepository.AnyAsync(
            x => x.Name == contract.Name.Trim()
                 && !x.DeleteDate.HasValue
                 && x.Id != contract.ExcludeId
        );
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Only Id and Name are queried, without tracking. The contracts are built in memory
        // afterwards, each holding a one-element list with the name.
        var uniqueValues = await landmarkObjectTypeRepository.GetAll()
            .AsNoTracking()
            .Where(q => q.DeleteDate == null)
            .Select(x => new
            {
                x.Id,
                x.Name,
            })
            .ToListAsync();

        return uniqueValues
            .Select(x => new UniqueValueContract(
                    x.Id,
                    [ x.Name ]
                )
            )
            .ToList();
    }

    public async Task<IList<LandmarkObjectTypImportContract>> GetEntitesToExport(
        List<Guid>? entityIds = null)
    {
        var query = landmarkObjectTypeRepository.GetAll()
            .Include(q => q.Category)
            .Include(q => q.Symbol)
            .Where(q => q.DeleteDate == null && q.SystemType == null);

        // A null or empty list means no filter. For example, an empty list exports every
        // non-deleted, non-predefined type rather than none.
        if (entityIds != null && entityIds.Any())
        {
            query = query.Where(q => entityIds.Contains(q.Id));
        }

        return await query
            .Select(q => new LandmarkObjectTypImportContract(q))
            .ToListAsync();
    }
}
