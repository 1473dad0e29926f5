/*
 * Reads, creates, edits and soft-deletes the hazard record of a landmark object together with its
 * list of inner hazard items. Each write opens a shared data context scope and a transaction,
 * changes the hazard row first and its inner items second, and commits. Only after the commit does
 * it publish a synchronization event and rebuild the object's card report. A failure in either of
 * those later calls leaves the committed data in place.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Reports.Internal.Subservices;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using DomainServices.Interfaces.ObjectManagement;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.ObjectManagement;

public class LandmarkObjectHazardService : ILandmarkObjectHazardService
{
    private readonly IRepository<LandmarkObject> landmarkObjectRepository;
    private readonly IRepository<LandmarkObjectHazard> landmarkObjectHazardRepository;
    private readonly IRepository<LandmarkObjectHazardInnerItem> LandmarkObjectHazardInnerItemRepository;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice;
    private readonly IEntityPropertiesSetterService entityPropertiesSetterService;
    private readonly ILandmarkObjectCardReportSubservice landmarkObjectCardReportSubservice;

    public LandmarkObjectHazardService(
        IRepository<LandmarkObject> landmarkObjectRepository,
        IRepository<LandmarkObjectHazard> landmarkObjectHazardRepository,
        IRepository<LandmarkObjectHazardInnerItem> LandmarkObjectHazardInnerItemRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice,
        IEntityPropertiesSetterService entityPropertiesSetterService,
        ILandmarkObjectCardReportSubservice landmarkObjectCardReportSubservice)
    {
        this.landmarkObjectRepository = landmarkObjectRepository;
        this.landmarkObjectHazardRepository = landmarkObjectHazardRepository;
        this.LandmarkObjectHazardInnerItemRepository = LandmarkObjectHazardInnerItemRepository;
        this.dataContextProvider = dataContextProvider;
        this.landmarkObjectSynchronizationSubservice = landmarkObjectSynchronizationSubservice;
        this.entityPropertiesSetterService = entityPropertiesSetterService;
        this.landmarkObjectCardReportSubservice = landmarkObjectCardReportSubservice;
    }

    /// <summary>
    /// Returns the hazard data for one landmark object, or an all-false contract with a null Id
    /// when the object has no hazard row yet.
    /// </summary>
    public async Task<LandmarkObjectHazardContract> Get(Guid landmarkObjectId)
    {
        using var scope = this.dataContextProvider.CreateSharedDataContextScope();
        // A left outer join from landmark objects to hazards keeps the object row even when no
        // hazard matches. In that case o is null, so every hazard field below is read through the
        // null-conditional operator.
        var query =
            from landmarkObject in landmarkObjectRepository.GetAll()
            join landmarkObjectHazard in landmarkObjectHazardRepository.GetAll() on landmarkObject.Id equals landmarkObjectHazard.LandmarkObjectId into grouping
            from o in grouping.DefaultIfEmpty()
            select new
            {
                LandmarkObjectId = landmarkObject.Id,
                LandmarkObjectHazard = o,
                LandmarkObjectHazardInnerItems = o.InnerItems
            };

        var result = query.Where(x => x.LandmarkObjectId == landmarkObjectId).Select(x => new
        {
            x.LandmarkObjectHazard,
            x.LandmarkObjectHazardInnerItems,
            x.LandmarkObjectId
        });

        // SingleAsync throws when no landmark object has this id. It also throws when two or more
        // hazard rows point at the object, because the join then yields one row per hazard.
        var r2 = await result.SingleAsync();

        return new LandmarkObjectHazardContract
        {
            Id = r2.LandmarkObjectHazard?.Id,
            SpecialHazardsNotPresent = r2.LandmarkObjectHazard?.SpecialHazardsNotPresent ?? false,
            SpecialHazardsGeneralHazardSymbol = r2.LandmarkObjectHazard?.SpecialHazardsGeneralHazardSymbol ?? false,
            
            Gas = r2.LandmarkObjectHazard?.Gas ?? false,
            GasSeeObjectPlan = r2.LandmarkObjectHazard?.GasSeeObjectPlan ?? false,
            GasNotes = r2.LandmarkObjectHazard?.GasNotes,

            Oil = r2.LandmarkObjectHazard?.Oil ?? false,
            OilSeeObjectPlan = r2.LandmarkObjectHazard?.OilSeeObjectPlan ?? false,
            OilNotes = r2.LandmarkObjectHazard?.OilNotes,

            Electricity = r2.LandmarkObjectHazard?.Electricity ?? false,
            ElectricitySeeObjectPlan = r2.LandmarkObjectHazard?.ElectricitySeeObjectPlan ?? false,
            ElectricityNotes = r2.LandmarkObjectHazard?.ElectricityNotes,

            DistrictHeating = r2.LandmarkObjectHazard?.DistrictHeating ?? false,
            HeatingSeeObjectPlan = r2.LandmarkObjectHazard?.HeatingSeeObjectPlan ?? false,
            HeatingNotes = r2.LandmarkObjectHazard?.HeatingNotes,

            AuxiliaryPowerPvPlant = r2.LandmarkObjectHazard?.AuxiliaryPowerPvPlant ?? false,
            AuxiliaryPowerSeeObjectPlan = r2.LandmarkObjectHazard?.AuxiliaryPowerSeeObjectPlan ?? false,
            AuxiliaryPowerNotes = r2.LandmarkObjectHazard?.AuxiliaryPowerNotes,

            FreshWater = r2.LandmarkObjectHazard?.FreshWater ?? false,
            WaterSeeObjectPlan = r2.LandmarkObjectHazard?.WaterSeeObjectPlan ?? false,
            WaterNotes = r2.LandmarkObjectHazard?.WaterNotes,
            
            LandmarkObjectId = r2.LandmarkObjectId,
            InnerItems = r2.LandmarkObjectHazardInnerItems?.Select(x => new LandmarkObjectHazardInnerItemContract
            {
                Id = x.Id,
                Hazard = x.Hazard,
                SeeObjectPlan = x.SeeObjectPlan,
                Notes = x.Notes
            })
            .ToList()
        };
    }

    /// <summary>
    /// Adds the hazard row, then its inner items, so the items can carry the hazard's Id as their
    /// foreign key.
    /// </summary>
    public async Task<AddOperationResultContract> Add(LandmarkObjectHazardContract contract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        using var scope = this.dataContextProvider.CreateSharedDataContextScope();
        await using var transaction = dataContextProvider.CreateTransactionScope();

        var entity = await this.AddLandmarkObjectHazard(contract, syncedEntityParams);
        await this.AddLandmarkObjectHazardInnerItems(entity.Id, contract.InnerItems);

        // Commits before publishing, so the create event and the card rebuild only ever see saved
        // data.
        await transaction.CommitAsync();

        await landmarkObjectSynchronizationSubservice.PublishCreateHazardEvent(contract, entity.Id, entity.DateCreated, entity.SiteId);

        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(contract.LandmarkObjectId);

        return new AddOperationResultContract(entity.Id, success: true);
    }

    /// <summary>
    /// Deletes the hazard by stamping DeleteDate on it; its inner items go through the repository's
    /// range delete. The id is the hazard's Id, not the landmark object's.
    /// </summary>
    public async Task<OperationResultContract> Delete(Guid id, DateTime? deleteDate = null)
    {
        // A missing date becomes the current UTC time, so entity.DeleteDate is never null when the
        // event below reads .Value.
        deleteDate ??= DateTime.UtcNow;

        using var scope = this.dataContextProvider.CreateSharedDataContextScope();
        await using var transaction = dataContextProvider.CreateTransactionScope();

        var entity = await this.DeleteLandmarkObjectHazard(id, deleteDate);
        await this.DeleteLandmarkObjectHazardInnerItems(id);

        await transaction.CommitAsync();

        await landmarkObjectSynchronizationSubservice.PublishDeleteHazardEvent(entity.Id, entity.DeleteDate.Value, entity.SiteId);

        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(entity.LandmarkObjectId);

        // Returns an AddOperationResultContract, so the caller also gets back the deleted hazard's
        // id.
        return new AddOperationResultContract(id, success: true);
    }

    /// <summary>
    /// Updates an existing hazard and brings its inner items in line with the contract's list.
    /// Unlike Add, the card is rebuilt before the update event is published.
    /// </summary>
    public async Task<OperationResultContract> Edit(LandmarkObjectHazardContract contract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        if (!contract.Id.HasValue)
        {
            throw new InvalidOperationException("Cannot edit entity without Id.");
        }
        using var scope = this.dataContextProvider.CreateSharedDataContextScope();
        await using var transaction = dataContextProvider.CreateTransactionScope();

        var entity = await this.EditLandmarkObjectHazard(contract, syncedEntityParams);
        await this.EditLandmarkObjectHazardInnerItems(landmarkObjectHazardId: contract.Id.Value, contracts: contract.InnerItems);

        await transaction.CommitAsync();

        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(contract.LandmarkObjectId);

        await landmarkObjectSynchronizationSubservice.PublishUpdateHazardEvent(contract, entity.Id, entity.DateModified, entity.SiteId);

        return new OperationResultContract(success: true);
    }

    private async Task<LandmarkObjectHazard> AddLandmarkObjectHazard(LandmarkObjectHazardContract contract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        // UpdateEntity copies the contract fields onto a fresh entity. The landmark object link is
        // then set explicitly before the synchronization parameters are applied.
        var updatedEntity = contract.UpdateEntity(new LandmarkObjectHazard());
        updatedEntity.LandmarkObjectId = contract.LandmarkObjectId;
        updatedEntity = this.entityPropertiesSetterService.ApplySynchronizationParams(updatedEntity, syncedEntityParams);
        await this.landmarkObjectHazardRepository.AddAsync(updatedEntity);
        return updatedEntity;
    }

    /// <summary>
    /// Every contract becomes a new row, and any Id the contract carries is ignored. A null list
    /// adds nothing, because an empty range is passed on instead.
    /// </summary>
    private async Task<IEnumerable<Guid>> AddLandmarkObjectHazardInnerItems(Guid landmarkObjectHazardId, List<LandmarkObjectHazardInnerItemContract>? contracts)
    {
        var entities = contracts?.Select(x => new LandmarkObjectHazardInnerItem
        {
            Hazard = x.Hazard,
            SeeObjectPlan = x.SeeObjectPlan,
            Notes = x.Notes,
            LandmarkObjectHazardId = landmarkObjectHazardId
        })
        .ToList();

        entities ??= new List<LandmarkObjectHazardInnerItem>();

        return await this.LandmarkObjectHazardInnerItemRepository.AddRangeAsync(entities);
    }

    /// <summary>
    /// Loads the hazard by its Id and updates it only with the new DeleteDate; the row itself stays
    /// in the table.
    /// </summary>
    private async Task<LandmarkObjectHazard> DeleteLandmarkObjectHazard(Guid landmarkObjectHazardId, DateTime? deleteDate = null)
    {
        var entity = await this.landmarkObjectHazardRepository.GetSingleByIdAsync(landmarkObjectHazardId);
        entity.DeleteDate = deleteDate;
        await this.landmarkObjectHazardRepository.UpdateAsync(entity);
        return entity;
    }

    /// <summary>
    /// Finds the item rows by their hazard foreign key, so the hazard row itself need not be loaded
    /// for this step.
    /// </summary>
    private async Task DeleteLandmarkObjectHazardInnerItems(Guid landmarkObjectHazardId)
    {
        var entities = await this.LandmarkObjectHazardInnerItemRepository.GetMany(x => x.LandmarkObjectHazardId == landmarkObjectHazardId).ToListAsync();
        await this.LandmarkObjectHazardInnerItemRepository.DeleteRangeAsync(entities);
    }

    private async Task<LandmarkObjectHazard> EditLandmarkObjectHazard(LandmarkObjectHazardContract contract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        // contract.Id.Value is safe here because Edit already rejects a contract without an Id.
        var entity = await this.landmarkObjectHazardRepository.GetSingleByIdAsync(contract.Id.Value);
        // The synchronization parameters are applied before the contract fields, so when both set
        // the same property the contract value is the one that is saved.
        entity = this.entityPropertiesSetterService.ApplySynchronizationParams(entity, syncedEntityParams);
        entity = contract.UpdateEntity(entity);
        await this.landmarkObjectHazardRepository.UpdateAsync(entity);

        return entity;
    }

    /// <summary>
    /// Syncs the stored items with the contract list by Id. Matches are updated, stored items with
    /// no match are deleted, and unmatched contracts are added. Example: stored items A and B, and
    /// contracts with Id A and with no Id. A is updated, B is deleted, and the Id-less contract is
    /// added as a new row.
    /// </summary>
    private async Task EditLandmarkObjectHazardInnerItems(Guid landmarkObjectHazardId, List<LandmarkObjectHazardInnerItemContract>? contracts)
    {
        // A null list counts as empty, so every stored item for this hazard is deleted.
        contracts ??= new List<LandmarkObjectHazardInnerItemContract>();
        var entities = await this.LandmarkObjectHazardInnerItemRepository.GetMany(x => x.LandmarkObjectHazardId == landmarkObjectHazardId).ToListAsync();

        // An inner join on Id. A contract whose Id is null or unknown finds no entity, so it falls
        // into itemsToAdd and gets a new row. If two contracts share one Id, both pair with the
        // same entity, and the later one's values win.
        var itemsToUpdate = contracts.Join(entities,
            otherItemContract => otherItemContract.Id,
            otherItemEntity => otherItemEntity.Id,
            (otherItemContract, otherItemEntity) => new { Entity = otherItemEntity, Contract = otherItemContract });

        // Except uses default equality. It works here because the join returns the very same
        // entity and contract instances taken from these two lists.
        var itemsToDelete = entities
            .Except(itemsToUpdate.Select(x => x.Entity))
            .ToList();

        var itemsToAdd = contracts
            .Except(itemsToUpdate.Select(x => x.Contract))
            .ToList();

        // itemsToUpdate is a deferred query. This loop and UpdateRangeAsync each re-run it over
        // the same in-memory lists, so both see the same entity instances, already changed by this
        // loop.
        foreach (var item in itemsToUpdate)
        {
            item.Entity.Hazard = item.Contract.Hazard;
            item.Entity.SeeObjectPlan = item.Contract.SeeObjectPlan;
            item.Entity.Notes = item.Contract.Notes;
        }

        await this.LandmarkObjectHazardInnerItemRepository.UpdateRangeAsync(itemsToUpdate.Select(x => x.Entity));
        // New rows take their fields from the contract and their foreign key from the hazard being
        // edited. The contract's own Id is not carried over.
        await this.LandmarkObjectHazardInnerItemRepository.AddRangeAsync(itemsToAdd.Select(x => new LandmarkObjectHazardInnerItem
        {
            LandmarkObjectHazardId = landmarkObjectHazardId,
            Hazard = x.Hazard,
            SeeObjectPlan = x.SeeObjectPlan,
            Notes = x.Notes
        }));
        // Deletion runs last, after updates and additions, and touches only stored items that no
        // contract matched.
        await this.LandmarkObjectHazardInnerItemRepository.DeleteRangeAsync(itemsToDelete);
    }
}
