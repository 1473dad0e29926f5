using AutoMapper;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Damages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Notifications.Grpc;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using DomainServices.Dto.OrganogramAreas;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Linq;
using System.Net;
using DomainModel;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.OrganogramAreas;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Services.CommonServices;

namespace DomainServices.Services.MissionServices.Organogram;

internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService, IOrganogramService<OrganogramArea>
{
    private IRepository<Damage> damagesRepository;
    private IRepository<DepartmentStation> departmentStationsRepository;
    private IMessageReassignSubservice messageReassignSubservice;
    private IDamageMarkerSubservice damageMarkerSubservice;
    private IRepository<Mission> missionsRepository;
    private ILicenseManager licenseManager;
    private Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory;
    private IMissionInformationService missionInformationService;
    private IRepository<MissionResource> missionResourcesRepository;
    private IRepository<Victim> victimsRepository;
    private IRadioChannelService radioChannelService;

    public OrganogramStandardService(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<OrganogramArea> organogramAreasRepository,
        IRepository<Symbol> symbolsRepository,
        IRepository<User> usersRepository,
        IRepository<AlarmKeyword> alarmKeywordsRepository,
        IRepository<MissionResource> missionResourcesRepository,
        IRepository<OrganogramAbbreviation> organogramAbbreviationsRepository,
        IStructureChangeSubservice structureChangeSubservice,
        IResourceStaffSubservice resourceStaffSubservice,
        IResourceQueryingService resourceQueryingService,
        IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer,
        IUserSessionManager userSessionManager,
        IOrganogramSynchronizationSubservice organogramSynchronizationSubservice,
        IOrganogramDepartmentService organogramDepartmentService,
        IOrganogramAreaMarkerSubservice organogramAreaMarkerSubservice,
        IOrganogramHistorySubservice organogramHistoryService,
        IMissionOrganogramClientNotifier missionOrganogramClientNotifier,
        IOperationContext operationContext,
        IMediator mediator,
        IRepository<Mission> missionRepository,
        IMissionShareService missionShareService,
        IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
        IRepository<Damage> damagesRepository,
        IRepository<DepartmentStation> departmentStationsRepository,
        IMessageReassignSubservice messageReassignSubservice,
        IDamageMarkerSubservice damageMarkerSubservice,
        ILicenseManager licenseManager,
        Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory,
        IMissionInformationService missionInformationService,
        IRepository<Victim> victimsRepository,
        IRadioChannelService radioChannelService)
        : base(dataContextProvider, organogramAreasRepository, symbolsRepository, usersRepository, alarmKeywordsRepository, missionResourcesRepository,
            organogramAbbreviationsRepository, structureChangeSubservice, resourceStaffSubservice, resourceQueryingService,
            availableMessageReceiversAndSendersRequestContainer, userSessionManager, organogramSynchronizationSubservice, organogramDepartmentService,
            organogramAreaMarkerSubservice, organogramHistoryService, missionOrganogramClientNotifier, operationContext, mediator, missionRepository,
            missionShareService, missionShareConfigurationRepository)
    {
        this.damagesRepository = damagesRepository;
        this.departmentStationsRepository = departmentStationsRepository;
        this.messageReassignSubservice = messageReassignSubservice;
        this.damageMarkerSubservice = damageMarkerSubservice;
        this.missionsRepository = missionRepository;
        this.licenseManager = licenseManager;
        this.missionNotificationHandlerFactory = missionNotificationHandlerFactory;
        this.missionInformationService = missionInformationService;
        this.missionResourcesRepository = missionResourcesRepository;
        this.victimsRepository = victimsRepository;
        this.radioChannelService = radioChannelService;
    }

    public async Task<GetOrganogramDataContract> GetData(Guid id)
    {
        var data = await GetDataByPredicate(x => x.Id == id).SingleOrDefaultAsync();
        
        return new GetOrganogramDataContract(data);
    }

    public Task<GetOrganogramFormContract> GetForm(Guid? id, OrganogramAreaTypeEnum? organogramAreaType = null)
    {
        return GetOrganogramStandardForm(id, organogramAreaType);
    }

    public async Task<AddOrganogramResultContract> Add(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateCreated = null)
    {
        var validationContract = await Validate(addEditOrganogramItemContract);

        if (validationContract is not null)
        {
            return validationContract;
        }
        // An empty ResourceId skips this check; otherwise a mission resource may sit in only one
        // area.
        if (!Equals(Guid.Empty, addEditOrganogramItemContract.ResourceId) && await ((DataContextRepository<OrganogramArea>)organogramAreasRepository).AnyAsync(x => x.ResourceId == addEditOrganogramItemContract.ResourceId))
        {
            return new AddOrganogramResultContract(Guid.Empty, false, new StructureChangeMessageDataContract(), "Die Einsatzressource ist bereits in einem anderen Führungskanal vorhanden.");
        }

        // The sorting index is computed before the entity is created so the new area lands at its
        // intended position.
        await CalculateSortingNumber(addEditOrganogramItemContract);
        // IsDepartment is derived from the type and overrides whatever the caller sent.
        addEditOrganogramItemContract.IsDepartment = addEditOrganogramItemContract.Type == (int)OrganogramAreaTypeEnum.Group;
        return await ((DataContextRepository<OrganogramArea>)organogramAreasRepository).AddNewItem(() => CreateOrganogramAreaEntity(addEditOrganogramItemContract, dateCreated: dateCreated), async (entity, _) =>
        {
            await organogramHistoryService.AddHistory(entity);
            UpdateMissionDispatchAreaIfCurrent(entity, addEditOrganogramItemContract, true);
            // Inside the add callback so the message carries the id and sorting index of the saved
            // entity.
            return new StructureChangeMessageDataContract(entity.ParentAreaId, entity.Id, entity.SortingIndex, addEditOrganogramItemContract.PreviousId, "CommandCreated", addEditOrganogramItemContract.MissionNumber);
        });
    }

    private async Task<Guid?> CheckExistingMissionArea(Guid missionId)
    {
#pragma warning disable CA1304 // Specify CultureInfo.
        // Returns null when the mission has no mission-as-area record.
        return await missionsRepository.GetAll().Where(q => q.Id == missionId && q.MissionAsOrganogramArea != null).Select(q => q.MissionAsOrganogramArea!.MissionId).FirstOrDefaultAsync();
#pragma warning restore CA1304 // Specify CultureInfo.
    }

    public Task<int> GetSortingIndexAsync(AddEditOrganogramItemContract addEditOrganogramItemContract)
    {
        return GetSortingIndex(addEditOrganogramItemContract);
    }

    /// <summary>
    /// An item that already stands under the same parent keeps its index; any other item goes
    /// after the last live sibling of its mission, or to 0 when it has none.
    /// </summary>
    private async Task<int> GetSortingIndex(AddEditOrganogramItemContract addEditOrganogramItemContract)
    {
        var siblings = organogramAreasRepository.GetMany(x => x.MissionId == addEditOrganogramItemContract.MissionId
            && x.ParentAreaId == addEditOrganogramItemContract.ParentId && x.DeleteDate == null);

        if (addEditOrganogramItemContract.Id.HasValue)
        {
            var currentIndex = await siblings.Where(x => x.Id == addEditOrganogramItemContract.Id.Value).Select(x => x.SortingIndex).FirstOrDefaultAsync();
            if (currentIndex.HasValue)
            {
                return currentIndex.Value;
            }
        }

        var lastIndex = await siblings.MaxAsync(x => x.SortingIndex);
        return lastIndex.HasValue ? lastIndex.Value + 1 : 0;
    }

    private IQueryable<OrganogramArea> GetDataByPredicate(Expression<Func<OrganogramArea, bool>> predicate)
    {
        return organogramAreasRepository.GetMany(predicate);
    }

    public Task<OperationResultContract> Edit(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateModified = null, bool isFontendLogic = true)
    {
        return EditItemAsync(addEditOrganogramItemContract, dateModified, isFontendLogic);
    }

    private async Task UpdateChildMissionDispatchAreaOnEdit(AddEditOrganogramItemContract addEditOrganogramItemContract)
    {
        if (addEditOrganogramItemContract.ChildMissionId is null)
        {
            return;
        }
        // ChildMissionId is used as an area id; an unknown id is ignored.
        OrganogramArea? organogramArea = await ((DataContextRepository<OrganogramArea>)organogramAreasRepository).GetByIdOrDefaultAsync(addEditOrganogramItemContract.ChildMissionId.Value);

        if (organogramArea is null)
        {
            return;
        }
        organogramArea.IsMissionDispatchArea = addEditOrganogramItemContract.IsMissionDispatchArea;
        await organogramAreasRepository.UpdateAsync(organogramArea);
        // Records old and new parent so synchronization can follow the move of the child mission
        // area.
        VirtualSynchronizationPath.Add(addEditOrganogramItemContract.ChildMissionId.Value, (addEditOrganogramItemContract.OldParentId, addEditOrganogramItemContract.ParentId));
    }

    private async Task<AddOrganogramResultContract?> Validate(AddEditOrganogramItemContract contract)
    {
        // The duplicate check runs only when both name and abbreviation are filled, and
        // mission-number areas are exempt from it.
        if (!string.IsNullOrEmpty(contract.Abbreviation) && !string.IsNullOrEmpty(contract.Name)
                && await IsNameOrAbbreviationDuplicated(contract.Id ?? Guid.Empty, contract.ParentId, contract.MissionId, contract.Name, contract.Abbreviation)
                && contract.Type != (int)OrganogramAreaTypeEnum.Mission)
        {
            return new AddOrganogramResultContract(Guid.Empty, false, new StructureChangeMessageDataContract(), $"{contract.Name} oder {contract.Abbreviation} ist in dieser Hierarchieebene bereits vergeben.");
        }

#pragma warning disable CA1307 // Specify StringComparison.
        // External ids must be unique per mission; the area itself is excluded by id so editing
        // keeps its own value.
        if (!contract.ExternalId.IsNullOrEmpty() && organogramAreasRepository.Any(x => x.MissionId == contract.MissionId && x.ExternalId == contract.ExternalId && x.Id != contract.Id))
        {
            return new AddOrganogramResultContract(Guid.Empty, false, new StructureChangeMessageDataContract(), $"Externe Id \"{contract.ExternalId}\" muss innerhalb eines Einsatzes eindeutig sein.");
        }
#pragma warning restore CA1307 // Specify StringComparison.
        return null;
    }

    public async Task<GetOrganogramAreasForMapContract> GetOrganogramsForMap(Guid missionId, string phrase)
    {
        return await GetOrganogramsForMap(missionId, phrase, null);
    }

    public async Task<OrganogramAreaMarkerDto?> GetOrganogramForMap(Guid missionId, Guid organogramAreaId)
    {
        // An empty phrase skips the text filter, so only the extra id predicate narrows the
        // result.
        var organogramAreaContractResult = await GetOrganogramsForMap(missionId, string.Empty, oa => oa.Id == organogramAreaId);
        return organogramAreaContractResult.OrganogramAreas.FirstOrDefault();
    }

    private async Task<GetOrganogramAreasForMapContract> GetOrganogramsForMap(Guid missionId, string phrase, Expression<Func<OrganogramArea, bool>>? additionalPredicate)
    {
        // Only non-deleted areas of the mission that have a symbol can appear on the map.
        Expression<Func<OrganogramArea, bool>> predicate = (oa =>
            oa.DeleteDate == null && oa.MissionId == missionId &&
            oa.SymbolId != null);

        if (!phrase.IsNullOrEmpty())
            predicate = predicate.And<OrganogramArea>(oa =>
                oa.Name.ToLower().Contains(phrase.ToLower()) ||
                oa.Abbreviation.ToLower().Contains(phrase.ToLower()));

        if (additionalPredicate != null)
        {
            predicate = predicate.And<OrganogramArea>(additionalPredicate);
        }

        // The Symbol navigation is included because the marker DTO reads it.
        var organograms = await organogramAreasRepository.GetMany(predicate, "Symbol").OrderBy(x => x.Name).Select(x => new OrganogramAreaMarkerDto(x)).ToListAsync();

        return new GetOrganogramAreasForMapContract { OrganogramAreas = organograms };
    }

    public Task<OperationResultContract> Delete(Guid id, bool deleteChildMissionForMissionArea = false)
    {
        return ((DataContextRepository<OrganogramArea>)organogramAreasRepository).DeleteItem(id, async (organogramAreaEntity, dateDeleted) =>
        {
            var organogramService = organogramAreasRepository;

            using var transaction = await organogramAreasRepository.BeginTransactionAsync();

            // Children are written to history before they are deleted so their last state is kept.
            var children = organogramService.GetMany(x => x.ParentAreaId == organogramAreaEntity.Id);
            await AddChildrenToHistory(dateDeleted, children);
            await DeleteChildren(children);

            await RemoveAllAssignedMessagesFromAreaAndFromSubGroupsAndDamagesAsync(organogramAreaEntity);

            await organogramHistoryService.AddHistoryWithDateDeleted(organogramAreaEntity);

            missionResourceStatusRepository.DeleteResourceStatusesByAreaId(id);

            await DeleteInformations(id);
            await organogramSynchronizationSubservice.PublishDeleteEvent(organogramAreaEntity, dateDeleted);
            await DeleteMissionDispatchAreaIfCurrent(organogramAreaEntity);

            await fileService.DeleteFilesAsync<OrganogramArea>(organogramAreaEntity.Id);

            var organogramArea = await ((DataContextRepository<OrganogramArea>)organogramAreasRepository).GetSingleByIdAsync(id);

            if (!organogramArea.IsMissionResponsibility)
            {
                var isMissionResponsible = await checkIsMissionResponsibleService.Check(new CheckIsMissionResponsibleForAreaContract(organogramArea.Id, organogramArea.MissionId.GetValueOrDefault()));

                if (isMissionResponsible.IsMissionResponsible)
                {
                    // Runs after children, messages, history, resource statuses, informations and
                    // files were already processed, but inside the transaction that is only
                    // committed at the end, so an exception here leaves the delete uncommitted.
                    throw new HttpException("Ein anderer Einsatzführer ist den Einsatz ausgerückt. Sie bitten diesen Einsatzbereich zu entsperren: ", HttpStatusCode.Locked);
                }
            }

            var missionAsOrganogramArea = await missionAsOrganogramService.IsMissionAsOrganogramArea(organogramAreaEntity.Id);

            // Deleting an area that stands for a mission always throws Locked; the message is null
            // unless deleteChildMissionForMissionArea is set, in which case it carries the mission
            // number followed by the token built from the mission id.
            if (missionAsOrganogramArea != null)
            {
                HttpException httpException;

                var  deleteToken = $"Alarmierung{organogramAreaEntity.MissionId}";

                if (!deleteChildMissionForMissionArea)
                {
                    httpException = new HttpException(null, HttpStatusCode.Locked);
                }
                else
                {
                    httpException = new HttpException($"{missionAsOrganogramArea.MissionNumber}{deleteToken}", HttpStatusCode.Locked);
                }
              
                throw httpException;
            }

            // Only reachable when the area is not a mission area, since that case threw above.
            if (deleteChildMissionForMissionArea)
            {
                await missionAsOrganogramService.DeleteMissionAsOrganogramArea(id);
            }

            // The area is soft-deleted by setting DeleteDate; the row stays and map queries filter
            // on DeleteDate == null.
            organogramAreaEntity.DeleteDate = dateDeleted;

            await organogramAreasRepository.UpdateAsync(organogramAreaEntity);

            await transaction.CommitAsync();

            // Index 0 is passed in the previous-id slot of the delete message.
            return new StructureChangeMessageDataContract(organogramAreaEntity.ParentAreaId, organogramAreaEntity.Id,
                organogramAreaEntity.SortingIndex, 0, "CommandDeleted", organogramAreaEntity?.Mission?.MissionNumber);
        });
    }

    public async Task<MergeSectorsResultContract> Merge(MergeContract mergeContract, DateTime? dateModified = null)
    {
        bool isMissionRepsonsibilityChange = false;

        var dateModifiedTime = dateModified ?? DateTime.UtcNow;
        OrganogramArea data;
        if (Equals(mergeContract.OrganogramForm.Id, Guid.Empty) || mergeContract.OrganogramForm.Id is null)
        {
            var tempContractAddOrgano = new AddEditOrganogramItemContract();
            AddEditOrganogramItemContractExtension.FillObject(tempContractAddOrgano, mergeContract.OrganogramForm);

            var result = await Add(tempContractAddOrgano, dateModifiedTime);
            // After Add the id was empty, so the new area id from the result is used.
            data = await organogramAreasRepository.GetSingleByIdAsync(Equals(mergeContract.OrganogramForm.Id, Guid.Empty) || mergeContract.OrganogramForm.Id is null ? result.AreaId : (Guid)mergeContract.OrganogramForm.Id);
        }
        else
        {
            data = await organogramAreasRepository.GetSingleByIdAsync((Guid)mergeContract.OrganogramForm.Id);
            AddEditOrganogramItemContractExtension.FillObject(data, mergeContract.OrganogramForm);
            data.Id = (Guid)mergeContract.OrganogramForm.Id;
            data.DateModified = dateModifiedTime;
        }

        // Loaded after the add or fill above, so for an existing area this reads the state at that
        // point, not the request.
        var oldItem = await GetDataByPredicate(x => x.Id == mergeContract.OrganogramForm.Id).SingleOrDefaultAsync();

        isMissionRepsonsibilityChange = oldItem?.IsMissionResponsibility != data.IsMissionResponsibility;
        await organogramAreasRepository.UpdateAsync(data);

        // When the merged area takes responsibility, the previously responsible area of the
        // mission loses it. GetSingleAsync expects exactly one such area.
        if (mergeContract.OrganogramForm.MissionId.HasValue  && mergeContract.OrganogramForm.IsMissionResponsibility)
        {
            var previousResponsibility = await organogramAreasRepository.GetSingleAsync(x => x.MissionId == mergeContract.OrganogramForm.MissionId && x.IsMissionResponsibility == true && x.DeleteDate == null);
            previousResponsibility.IsMissionResponsibility = false;
            await organogramAreasRepository.UpdateAsync(previousResponsibility);
            VirtualSynchronizationPath.Add(previousResponsibility.Id, (previousResponsibility.ParentAreaId, previousResponsibility.ParentAreaId));
        }

        // Damages, markers, children and resources are loaded because merging moves them to the
        // target.
        var sourceEntity = await organogramAreasRepository.GetManyAsync(x => mergeContract.SourceGuids.Contains(x.Id), "Damages", "OrganogramAreaMarkerHistory", "Childrens", "MissionResources");

        await organogramSynchronizationSubservice.PublishUpdateEvent(data, dateModifiedTime);

        string missionExternalId = missionsRepository.GetMissionExternalId(data.MissionId);

        // Radio channels of all sources are copied to the target before the sources are removed.
        var radioChannelContractResult = await radioChannelService.Copy(new RadioChannelsCopyContract
        {
            FromGuid = sourceEntity.Select(_ => _.Id).ToList(),
            ToGuid = data.Id,
            DepartmentStationId = data.DepartmentStationId,
            MissionId = data.MissionId,
            SourceType = RadioChannelSourceTypeEnum.Organogram
        });

        var radioChannelToExpando = MapRadioChannels(radioChannelContractResult.RadioChannels);
        await MergeSectorHierarchy(sourceEntity, data, dateModifiedTime);
        await CopyRelationships(sourceEntity, data, dateModifiedTime, data.Id);

        await MergeData(sourceEntity, data, dateModifiedTime);

        await AddAndDeleteHistory(mergeContract, data);

        using (var transaction = await organogramAreasRepository.BeginTransactionAsync())
        {
            if (sourceEntity.Count > 0)
            {
                // The last source id is left out of the permanent deletion of areas, children and
                // history; all loaded sources are still removed by RemoveRange.
                var lastIndx = mergeContract.SourceGuids.Count - 1;

                var organogramIds = mergeContract.SourceGuids.Where((_, idx) => idx != lastIndx).ToArray();
                await organogramHistoryService.DeleteOrganogramsAndChildrenForeverAsync(organogramIds);
                await organogramHistoryService.DeleteHistoryForeverByIds(organogramIds);
                RemoveRange(sourceEntity);
                foreach (var oldEntity in sourceEntity)
                {
                    await organogramSynchronizationSubservice.PublishDeleteEvent(oldEntity, dateModifiedTime);
                }
                await organogramAreasRepository.UpdateAsync(data);
            }

            await transaction.CommitAsync();
        }

        // Channels are ordered by id for the sortable list.
        Func<RadioChannelContract, dynamic> map = mapper.Map<RadioChannelContract, dynamic>;

        var mapContractToDynamic = new MergeSectorsResultContract
        {
            OrganogramForm = data,
            RadioChannels = radioChannelToExpando,
            IsMissionResponsibilityChange = isMissionRepsonsibilityChange,
            RadioChannelsSortable = radioChannelContractResult.RadioChannels.OrderBy(_ => _.Id).Select(map).ToList()
        };
        return mapContractToDynamic;
    }

    private void MergeProperties(OrganogramArea sourceEntity, OrganogramArea destinationEntity, DateTime dateModified)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            foreach (var damage in sourceEntity.Damages)
            {
                damage.AreaId = destinationEntity.Id;
            }

            foreach (var missionResource in sourceEntity.MissionResources)
            {
                missionResource.OrganogramAreaId = destinationEntity.Id;
            }

            // Children of a source move to the target, to top level when the target is the own
            // department, or to the target's grandparent when the target has a parent.
            foreach (var child in sourceEntity.Childrens)
            {
                OrganogramArea? destinationParent = null;
                if (destinationEntity.ParentAreaId.HasValue)
                {
                    // Looked up once per child though it only depends on the target.
                    destinationParent = organogramAreasRepository.GetSingle(q => q.Id == destinationEntity.ParentAreaId);
                }

                if (destinationEntity.Type == OrganogramAreaTypeEnum.Group)
                {
                    child.ParentAreaId = null;
                }
                else
                {
                    child.ParentAreaId = destinationParent is null ? destinationEntity.Id : destinationParent.ParentAreaId;
                }
                child.DateModified = dateModified;
            }

            foreach (var organogramAreaMarkerHistory in sourceEntity.Markers)
            {
                organogramAreaMarkerHistory.OrganogramAreaId = destinationEntity.Id;
            }
        }
    }

    /// <summary>
    /// Staff counts add up: a target with 4 staff and a source with 3 ends with 7.
    /// </summary>
    internal static void MergeValues(OrganogramArea sourceEntity, OrganogramArea destinationEntity)
    {
        destinationEntity.ActualStaff += sourceEntity.ActualStaff;
        destinationEntity.ActualResourceLeader += sourceEntity.ActualResourceLeader;
        destinationEntity.ActualGroupLeader += sourceEntity.ActualGroupLeader;
    }

    public async Task<SearchOrganogramResultContract> SearchOrganogramAreas(SearchOrganogramInputContract searchOrganogramInputContract)
    {
        // With IsTree set the parent filter is bypassed and every area is searched.
        var ids = await organogramAreasRepository.GetMany(a => a.ParentAreaId == searchOrganogramInputContract.ParentId || searchOrganogramInputContract.IsTree, "MissionResources", "MissionResources.Resource", "MissionResources.Resource.ResourceType", "Childrens")
                .Where(organogramArea =>
                organogramArea.Name.Contains(searchOrganogramInputContract.Query)
                || organogramArea.Abbreviation.Contains(searchOrganogramInputContract.Query)
                || organogramArea.Leader.Contains(searchOrganogramInputContract.Query)
                || organogramArea.MissionResources.Select(b => b.Name).Any(b => b.Contains(searchOrganogramInputContract.Query))
                ).Select(a => a.Id).ToListAsync();

        return new SearchOrganogramResultContract { OrganogramAreasIds = ids };
    }

    public async Task<OperationResultContract> EditData(Guid organogramAreaId, EditOrganogramDataContract editOrganogramDataContract, DateTime? dateModified = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {

            var modified = (dateModified == null) ? DateTime.UtcNow : (DateTime)dateModified;
            var organogramArea = await organogramAreasRepository.GetSingleByIdAsync(organogramAreaId);
            organogramArea.Description = editOrganogramDataContract.AreaDescription;
            organogramArea.DateModified = modified;
            await organogramAreasRepository.UpdateAsync(organogramArea);
            await organogramHistoryService.AddHistory(organogramArea);
            // MissionId is assumed set; a null value throws here.
            await organogramSynchronizationSubservice.PublishUpdateDataEvent(editOrganogramDataContract, organogramAreaId, organogramArea.MissionId!.Value, modified, organogramArea.SiteId);
            string missionExternalId = missionsRepository.GetMissionExternalId(organogramArea.MissionId);

            await mediator.Publish(new OrganogramAreaDataChangeNotification(organogramArea, missionExternalId));
            return new OperationResultContract();
        }
    }

    public async Task<OperationResultContract> ShareMission(OrganogramShareMissionContract shareMissionContract)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var organogramArea = await organogramAreasRepository.GetSingleByIdAsync(shareMissionContract.OrganogramAreaId);

            // Throws before sharing when department or mission is missing or the area belongs to
            // the caller's own department.
            await ValidateShare(organogramArea);

            return await missionShareService.ShareToDepartment(new Contracts.Missions.MissionShare.MissionShareToDepartmentContract
            {
                OrganogramAreaId = shareMissionContract.OrganogramAreaId,
                DepartmentStationId = organogramArea.DepartmentStationId!.Value,
                MissionId = organogramArea.MissionId.GetValueOrDefault(),
                ShareStatus = shareMissionContract.ShareStatus
            });
        }
    }

    private async Task ValidateShare(OrganogramArea organogramArea)
    {
        _ = organogramArea.DepartmentStationId ?? throw new InvalidOperationException("Cannot share by Organogram when DepartmentStation not set.");

        _ = organogramArea.MissionId ?? throw new InvalidOperationException("Cannot share by Organogram when Mission not set.");

        var session = await userSessionManager.GetCurrentUserSession();
        // Sharing to the caller's own department is rejected.
        if (organogramArea.DepartmentStationId == session.DepartmentStationId)
        {
            throw new InvalidOperationException("Cannot share for current user department.");
        }
    }

    public Task<SortSectorsResultContract> SortAsync(SortContract sortContract, DateTime? dateModified = null)
    {
        return Sort(sortContract, dateModified);
    }
}
