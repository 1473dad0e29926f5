/*
 * Reads, creates, edits and retires the fire-department record attached to a landmark object,
 * together with that record's list of other items. Each write opens a shared data context scope
 * and a transaction. It writes the parent record first and its child items second, then commits.
 * Only after the commit does it publish a synchronization event and rebuild the landmark object's
 * card report. Get uses a left join, so a landmark object with no record still yields a contract.
 * Edit matches incoming child items to stored rows by Id, then updates, adds or deletes each one.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Reports.Internal.Subservices;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.ObjectManagement;

public class LandmarkObjectFireDepartmentService : ILandmarkObjectFireDepartmentService
{
    public LandmarkObjectFireDepartmentService(
        IRepository<LandmarkObject> landmarkObjectRepository,
        IRepository<LandmarkObjectFireDepartment> landmarkObjectFireDepartmentRepository,
        IRepository<LandmarkObjectFireDepartmentOtherItem> landmarkObjectFireDepartmentOtherItemRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice,
        IEntityPropertiesSetterService entityPropertiesSetterService,
        ILandmarkObjectCardReportSubservice landmarkObjectCardReportSubservice)
    {
        _landmarkObjectRepository = landmarkObjectRepository;
        _landmarkObjectFireDepartmentRepository = landmarkObjectFireDepartmentRepository;
        _landmarkObjectFireDepartmentOtherItemRepository = landmarkObjectFireDepartmentOtherItemRepository;
        _dataContextProvider = dataContextProvider;
        _landmarkObjectSynchronizationSubservice = landmarkObjectSynchronizationSubservice;
        _entityPropertiesSetterService = entityPropertiesSetterService;
        _landmarkObjectCardReportSubservice = landmarkObjectCardReportSubservice;
    }

    /// <summary>
    /// SingleAsync throws if the landmark object id matches no row, or if the join yields more than
    /// one fire-department row for it.
    /// </summary>
    public async Task<LandmarkObjectFireDepartmentContract> Get(System.Guid landmarkObjectId)
    {
        // The query is both built and executed inside this scope, so the scope must stay open
        // until SingleAsync has completed.
        using (_dataContextProvider.CreateSharedDataContextScope())
        {
            // The join/into/DefaultIfEmpty pattern is a left outer join. A landmark object without
            // a fire-department row still produces exactly one row, with
            // landmarkObjectFireDepartment set to null.
            var queryableSource = from landmarkObject in _landmarkObjectRepository.GetAll()
                                  join lofds in _landmarkObjectFireDepartmentRepository.GetAll()
                                  on landmarkObject.Id equals lofds.LandmarkObjectId
                                  into joinedLofds
                                  from landmarkObjectFireDepartment in joinedLofds.DefaultIfEmpty()
                                  where landmarkObject.Id == landmarkObjectId

                                  select new 
                                  { 
                                      LandmarkObjectId = landmarkObject.Id, 
                                      landmarkObjectFireDepartment, 
                                      LandmarkObjectFireDepartmentOtherItems = landmarkObjectFireDepartment.OtherItems
                                  };
            var query = await queryableSource.SingleAsync();            

            // When no record exists, every nullable field and Id come out as null and every
            // NotAvailable/SeeObjectPlan flag falls back to false through ?? false. Edit rejects a
            // contract whose Id is null, so such a contract can only go through Add.
            LandmarkObjectFireDepartmentContract outputContract = new()
            {
                Id = query.landmarkObjectFireDepartment?.Id,
                AreaWatchArea = query.landmarkObjectFireDepartment?.AreaWatchArea,
                AreaFloors = query.landmarkObjectFireDepartment?.AreaFloors,
                ExitProfessionalFireDepartment = query.landmarkObjectFireDepartment?.ExitProfessionalFireDepartment,
                ExitVolunteerFireDepartment = query.landmarkObjectFireDepartment?.ExitVolunteerFireDepartment,
                ArrivalPlatoon1 = query.landmarkObjectFireDepartment?.ArrivalPlatoon1,
                ArrivalPlatoon2 = query.landmarkObjectFireDepartment?.ArrivalPlatoon2,
                ArrivalRescue = query.landmarkObjectFireDepartment?.ArrivalRescue,
                FacpNotAvailable = query.landmarkObjectFireDepartment?.FacpNotAvailable ?? false,
                FacpSeeObjectPlan = query.landmarkObjectFireDepartment?.FacpSeeObjectPlan ?? false,
                FacpNumber = query.landmarkObjectFireDepartment?.FacpNumber,
                FacpFap = query.landmarkObjectFireDepartment?.FacpFap,
                FacpFdios = query.landmarkObjectFireDepartment?.FacpFdios,
                FacpNotes = query.landmarkObjectFireDepartment?.FacpNotes,
                FdkdNotAvailable = query.landmarkObjectFireDepartment?.FdkdNotAvailable ?? false,
                FdkdSeeObjectPlan = query.landmarkObjectFireDepartment?.FdkdSeeObjectPlan ?? false,
                FdkdNotes = query.landmarkObjectFireDepartment?.FdkdNotes,
                ReleaseElementNotAvailable = query.landmarkObjectFireDepartment?.ReleaseElementNotAvailable ?? false,
                ReleaseElementSeeObjectPlan = query.landmarkObjectFireDepartment?.ReleaseElementSeeObjectPlan ?? false,
                ReleaseElementNotes = query.landmarkObjectFireDepartment?.ReleaseElementNotes,
                WetRiserNotAvailable = query.landmarkObjectFireDepartment?.WetRiserNotAvailable ?? false,
                WetRiserSeeObjectPlan = query.landmarkObjectFireDepartment?.WetRiserSeeObjectPlan ?? false,
                WetRiserWallHydrantTypeF = query.landmarkObjectFireDepartment?.WetRiserWallHydrantTypeF,
                DryRiserNotAvailable = query.landmarkObjectFireDepartment?.DryRiserNotAvailable ?? false,
                DryRiserSeeObjectPlan = query.landmarkObjectFireDepartment?.DryRiserSeeObjectPlan ?? false,
                DryRiserWithdrawal = query.landmarkObjectFireDepartment?.DryRiserWithdrawal,
                DryRiserFeed = query.landmarkObjectFireDepartment?.DryRiserFeed,
                SprinklerNotAvailable = query.landmarkObjectFireDepartment?.SprinklerNotAvailable ?? false,
                SprinklerSeeObjectPlan = query.landmarkObjectFireDepartment?.SprinklerSeeObjectPlan ?? false,
                SprinklerSpz = query.landmarkObjectFireDepartment?.SprinklerSpz,
                WaterWithdrawalNotAvailable = query.landmarkObjectFireDepartment?.WaterWithdrawalNotAvailable ?? false,
                WaterWithdrawalSeeObjectPlan = query.landmarkObjectFireDepartment?.WaterWithdrawalSeeObjectPlan ?? false,
                WaterWithdrawalPublicFireWaterSupply = query.landmarkObjectFireDepartment?.WaterWithdrawalPublicFireWaterSupply,
                WaterWithdrawalExtinguishingWaterCistern = query.landmarkObjectFireDepartment?.WaterWithdrawalExtinguishingWaterCistern,
                ShevsNotAvailable = query.landmarkObjectFireDepartment?.ShevsNotAvailable ?? false,
                ShevsSeeObjectPlan = query.landmarkObjectFireDepartment?.ShevsSeeObjectPlan ?? false,
                ShevsNotes = query.landmarkObjectFireDepartment?.ShevsNotes,
                OtherNotAvailable = query.landmarkObjectFireDepartment?.OtherNotAvailable ?? false,
                LandmarkObjectId = query.LandmarkObjectId,
                OtherItems = query.LandmarkObjectFireDepartmentOtherItems?.Select
                    (x => new LandmarkObjectFireDepartmentOtherItemContract
                    {
                        Id = x.Id,
                        Header = x.Header,
                        Notes = x.Notes
                    }).ToList()
            };

            return outputContract;
        }
    }

    /// <summary>
    /// Add, Delete and Edit all follow the same order: parent, children, commit, publish event,
    /// refresh card.
    /// </summary>
    public async Task<AddOperationResultContract> Add(LandmarkObjectFireDepartmentContract contract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        using (_dataContextProvider.CreateSharedDataContextScope())
        await using (var scope = _dataContextProvider.CreateTransactionScope())
        {
            // The parent is added before its children because the child rows take entity.Id, as it
            // stands after AddAsync, as their foreign key.
            var entity = await AddLandmarkObjectFireDepartment(contract, syncedEntityParams);
            await AddLandmarkObjectFireDepartmentOtherItems(entity.Id, contract.OtherItems);
            
            // The event and card refresh run after the commit. If either of them throws, the
            // exception propagates, but the committed rows stay in place.
            await scope.CommitAsync();
            await _landmarkObjectSynchronizationSubservice.PublishCreateFireDepartmentEvent(contract, entity.Id, entity.DateCreated, entity.SiteId);
            await _landmarkObjectCardReportSubservice.CreateOrUpdateCard(contract.LandmarkObjectId);

            return new AddOperationResultContract(entity.Id);
        }
    }

    public async Task<OperationResultContract> Delete(System.Guid id, System.DateTime? deleteDate = null)
    {
        // Defaulting here keeps DeleteDate non-null, which the .Value read in the event call below
        // depends on.
        deleteDate ??= DateTime.UtcNow;

        using (_dataContextProvider.CreateSharedDataContextScope())
        await using (var scope = _dataContextProvider.CreateTransactionScope())
        {
            // The parent row is stamped with DeleteDate and updated, not removed, while its child
            // items go through DeleteRangeAsync.
            var entity = await DeleteLandmarkObjectFireDepartment(id, deleteDate);
            await DeleteLandmarkObjectFireDepartmentOtherItems(id);
            
            await scope.CommitAsync();
            await _landmarkObjectSynchronizationSubservice.PublishDeleteFireDepartmentEvent(entity.Id, entity.DeleteDate.Value, entity.SiteId);
            await _landmarkObjectCardReportSubservice.CreateOrUpdateCard(entity.LandmarkObjectId);

            return new AddOperationResultContract(id);
        }
    }

    public async Task<OperationResultContract> Edit(LandmarkObjectFireDepartmentContract contract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        // The check runs before any scope or transaction is opened, so a missing Id fails without
        // touching the data context.
        if (!(contract.Id.HasValue))
        {
            throw new InvalidOperationException("Cannot edit entity without Id.");
        }

        using (_dataContextProvider.CreateSharedDataContextScope())
        await using (var scope = _dataContextProvider.CreateTransactionScope())
        {
            var entity = await EditLandmarkObjectFireDepartment(contract, syncedEntityParams);
            await EditLandmarkObjectFireDepartmentOtherItems(contract.Id.Value, contract.OtherItems);

            await scope.CommitAsync();
            await _landmarkObjectSynchronizationSubservice.PublishUpdateFireDepartmentEvent(contract, entity.Id, entity.DateModified, entity.SiteId);
            // The card is refreshed for the LandmarkObjectId carried by the contract, not the one
            // stored on the loaded entity.
            await _landmarkObjectCardReportSubservice.CreateOrUpdateCard(contract.LandmarkObjectId);

            return new OperationResultContract(true);
        }
    }

    /// <summary>
    /// Contract values are copied onto a fresh entity first and LandmarkObjectId is set explicitly.
    /// Synchronization params are applied last, so they can override contract values;
    /// EditLandmarkObjectFireDepartment applies them in the opposite order.
    /// </summary>
    private async Task<LandmarkObjectFireDepartment> AddLandmarkObjectFireDepartment(LandmarkObjectFireDepartmentContract contract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        var entity = contract.UpdateEntity(new LandmarkObjectFireDepartment());
        entity.LandmarkObjectId = contract.LandmarkObjectId;
        entity = _entityPropertiesSetterService.ApplySynchronizationParams(entity, syncedEntityParams);

        await _landmarkObjectFireDepartmentRepository.AddAsync(entity);
        return entity;
    }

    private async Task<IEnumerable<System.Guid>> AddLandmarkObjectFireDepartmentOtherItems(
        System.Guid landmarkObjectFireDepartmentId, List<LandmarkObjectFireDepartmentOtherItemContract> contracts)
    {
        // Incoming item Ids are ignored; each new row is bound to the given parent id and gets
        // whatever Id the repository assigns.
        var entities = contracts?
            .Select
            (x => new LandmarkObjectFireDepartmentOtherItem
            {
                Header = x.Header,
                Notes = x.Notes,
                LandmarkObjectFireDepartmentId = landmarkObjectFireDepartmentId
            })
            .ToList();
        // A null contract list becomes an empty list, so AddRangeAsync is still called, just with
        // no items.
        if (entities == null) entities = [];

        return await _landmarkObjectFireDepartmentOtherItemRepository.AddRangeAsync(entities);
    }

    private async Task<LandmarkObjectFireDepartment> DeleteLandmarkObjectFireDepartment(System.Guid landmarkObjectFireDepartmentId, System.DateTime? deleteDate = null)
    {
        // The row is looked up by the fire-department record's own Id, not the landmark object's
        // Id.
        var entity = await _landmarkObjectFireDepartmentRepository.GetSingleByIdAsync(landmarkObjectFireDepartmentId);
        entity.DeleteDate = deleteDate;

        await _landmarkObjectFireDepartmentRepository.UpdateAsync(entity);
        return entity;
    }

    private async Task DeleteLandmarkObjectFireDepartmentOtherItems(System.Guid landmarkObjectFireDepartmentId)
    {
        // Every child row of the given parent is loaded and passed to DeleteRangeAsync in one
        // call.
        var entities = await _landmarkObjectFireDepartmentOtherItemRepository.GetMany(x => x.LandmarkObjectFireDepartmentId == landmarkObjectFireDepartmentId).ToListAsync();
        await _landmarkObjectFireDepartmentOtherItemRepository.DeleteRangeAsync(entities);
    }

    private async Task<LandmarkObjectFireDepartment> EditLandmarkObjectFireDepartment(LandmarkObjectFireDepartmentContract contract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        var entity = await _landmarkObjectFireDepartmentRepository.GetSingleByIdAsync(contract.Id.Value);

        // Synchronization params are applied before the contract's values, so contract values win
        // wherever both set the same property.
        entity = _entityPropertiesSetterService.ApplySynchronizationParams(entity, syncedEntityParams);
        entity = contract.UpdateEntity(entity);

        await _landmarkObjectFireDepartmentRepository.UpdateAsync(entity);
        return entity;
    }


    /// <summary>
    /// A null contracts list is treated as empty, as in the add path.
    /// </summary>
    private async Task EditLandmarkObjectFireDepartmentOtherItems(System.Guid landmarkObjectFireDepartmentId, List<LandmarkObjectFireDepartmentOtherItemContract> contracts)
    {
        contracts ??= [];
        var entities = await _landmarkObjectFireDepartmentOtherItemRepository.GetMany(x => x.LandmarkObjectFireDepartmentId == landmarkObjectFireDepartmentId).ToListAsync();

        // This is an inner join on Id. A contract item whose Id matches no stored row is left out
        // here and later falls into itemsToAdd. If two contract items share one Id, the same
        // entity is paired twice, and the later pair's Header and Notes end up on it.
        var itemsToUpdate = contracts.Join(entities, otherItemContract => otherItemContract.Id, otherItemEntity => otherItemEntity.Id, (otherItemContract, otherItemEntity) => 
            new { Entity = otherItemEntity, Contract = otherItemContract});
        // itemsToUpdate is deferred and is re-run at each use. Every run joins the same in-memory
        // lists and yields the same entity objects, so Except can compare by reference and the
        // edits in the loop below persist. Example: stored A and B, incoming A' and a new C gives
        // update A, add C and delete B.
        var itemsToDelete = entities.Except(itemsToUpdate.Select(x => x.Entity));
        var itemsToAdd = contracts.Except(itemsToUpdate.Select(x => x.Contract));

        foreach (var item in itemsToUpdate)
        {
            item.Entity.Header = item.Contract.Header;
            item.Entity.Notes = item.Contract.Notes;
        }

        // Updates, additions and deletions are issued in that order, all inside the caller's
        // transaction.
        await _landmarkObjectFireDepartmentOtherItemRepository.UpdateRangeAsync(itemsToUpdate.Select(x => x.Entity));
        await _landmarkObjectFireDepartmentOtherItemRepository.AddRangeAsync(itemsToAdd.Select(x =>
        new LandmarkObjectFireDepartmentOtherItem
        {
            LandmarkObjectFireDepartmentId = landmarkObjectFireDepartmentId,
            Header = x.Header,
            Notes = x.Notes
        }));
        await _landmarkObjectFireDepartmentOtherItemRepository.DeleteRangeAsync(itemsToDelete);
    }

    private readonly IRepository<LandmarkObject> _landmarkObjectRepository;
    private readonly IRepository<LandmarkObjectFireDepartment> _landmarkObjectFireDepartmentRepository;
    private readonly IRepository<LandmarkObjectFireDepartmentOtherItem> _landmarkObjectFireDepartmentOtherItemRepository;
    /// <summary>
    /// This provider supplies both the shared data context scope and the transaction scope, and
    /// each public method nests them.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
    /// <summary>
    /// Each publish call goes through this subservice only after its transaction has committed.
    /// </summary>
    private readonly ILandmarkObjectSynchronizationSubservice _landmarkObjectSynchronizationSubservice;
    private readonly IEntityPropertiesSetterService _entityPropertiesSetterService;
    private readonly ILandmarkObjectCardReportSubservice _landmarkObjectCardReportSubservice;
}
