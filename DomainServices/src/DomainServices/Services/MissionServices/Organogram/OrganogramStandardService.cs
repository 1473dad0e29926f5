/*
 * Manages the standard areas of a mission's organogram: reading an area, adding and validating
 * one, deleting it, merging two areas, searching, editing an area's description and sharing the
 * area's mission with its department station. Add and Merge do their database work inside a
 * transaction scope, commit it, and only then send the client refresh notification and the
 * synchronization event. If the commit throws, neither is sent. Delete runs in a shared data
 * context scope instead. Every write path records history through the history subservice and
 * queues a receivers-and-senders request keyed by mission id. Most repositories and subservices
 * come from the base class; the fields here hold only the extra ones.
 */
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
using Common.Exceptions;
using DomainServices.Contracts.Missions;
using DomainServices.Dto.Messages.RequestHandling;

namespace DomainServices.Services.MissionServices.Organogram;

internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService, IOrganogramService<OrganogramArea>
{
    private IRepository<Damage> damagesRepository;
    private IRepository<DepartmentStation> departmentStationsRepository;
    private IMessageReassignSubservice messageReassignSubservice;
    private IDamageMarkerSubservice damageMarkerSubservice;
    /// <summary>
    /// Receives the same mission repository instance that the constructor also passes to the base
    /// class.
    /// </summary>
    private IRepository<Mission> missionsRepository;
    private ILicenseManager licenseManager;
    private Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory;
    private IMissionInformationService missionInformationService;
    private IRepository<MissionResource> missionResourcesRepository;
    private IRepository<Victim> victimsRepository;
    private IRadioChannelService radioChannelService;

    /// <summary>
    /// Hands the dependencies shared by all organogram services to the base class and keeps the
    /// ones this class uses directly in fields. The mission and mission-resource repositories go to
    /// both.
    /// </summary>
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
        // SingleOrDefaultAsync yields null when no area has the id, and that null is passed into
        // the contract. It throws if more than one row matches.
        var data = await GetDataByPredicate(x => x.Id == id).SingleOrDefaultAsync();
        
        return new GetOrganogramDataContract(data);
    }

    /// <summary>
    /// The form is built by the base class's standard-form helper, which receives the optional area
    /// type unchanged.
    /// </summary>
    public Task<GetOrganogramFormContract> GetForm(Guid? id, OrganogramAreaTypeEnum? organogramAreaType = null)
    {
        return GetOrganogramStandardForm(id, organogramAreaType);
    }

    /// <summary>
    /// The public entry point never skips validation. Only the mission-area template path can pass
    /// ignoreValidation as true.
    /// </summary>
    public Task<AddOrganogramResultContract> Add(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateCreated = null)
    {
        return Add(addEditOrganogramItemContract, dateCreated, ignoreValidation: false);
    }

    /// <summary>
    /// Adds a Mission-type area standing for MissionAsOrganogramAreaId to the organogram of
    /// MissionId, unless a live one is already there.
    /// </summary>
    public async Task CreateMissionAreaAsOrganogramFromTemplate(CreateMissionAreaAsOrganogramFromTemplateContract contract)
    {
        // Only areas that are not deleted count here. A soft-deleted Mission area for the same
        // pair does not block a new one, and a live one makes the call a no-op.
        if (await organogramAreasRepository.AnyAsync(x => x.MissionId == contract.MissionId && x.Type == OrganogramAreaTypeEnum.Mission
            && x.MissionAsOrganogramAreaId == contract.MissionAsOrganogramAreaId && x.DeleteDate == null))
        {
            return;
        }

        // The new area has no name, parent or department station set. Validation is skipped or
        // applied according to the flag on the incoming contract.
        await Add(new AddEditOrganogramStandardItemContract
        {
            MissionId = contract.MissionId,
            MissionAsOrganogramAreaId = contract.MissionAsOrganogramAreaId,
            Type = (int)OrganogramAreaTypeEnum.Mission,
            IsHiddenExternally = false,
            IsPlanned = false
        }, null, contract.IgnoreValidation);
    }

    /// <summary>
    /// Returns the validation failure unchanged when there is one, so nothing is written in that
    /// case. Otherwise it returns the new id together with the structure-change data.
    /// </summary>
    private async Task<AddOrganogramResultContract> Add(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateCreated, bool ignoreValidation)
    {
        // When validation is skipped, validationContract stays null and the add always goes ahead.
        var validationContract = ignoreValidation ? null : await Validate(addEditOrganogramItemContract);

        if (validationContract is not null)
        {
            return validationContract;
        }

        // Everything from here up to CommitAsync runs inside this scope. The scope is disposed
        // when the method exits, including on an exception.
        await using var transactionScope = dataContextProvider.CreateTransactionScope();

        // Runs inside the transaction and before the entity is built, with the incoming department
        // station and mission ids.
        await ClearDepartmentUsage(addEditOrganogramItemContract.DepartmentStationId, addEditOrganogramItemContract.MissionId);

        var entity = addEditOrganogramItemContract.ToEntity();
        // An explicit creation time overrides the one produced by ToEntity. The same value is
        // later sent in the create event, so replayed adds keep the original time.
        if (dateCreated is not null)
        {
            entity.DateCreated = dateCreated.Value;
        }

        // The sorting index is computed before the entity is stored so the new area lands at its
        // intended position.
        entity.SortingIndex = await GetSortingIndex(addEditOrganogramItemContract);

        // The id returned by the repository is used for the marker history, the structure-change
        // data, the event and the result.
        var id = await organogramAreasRepository.AddAsync(entity);

        await organogramAreaMarkerSubservice.AddMarkerHistoryEntryAsync(id);

        await organogramHistoryService.AddHistory(entity);

        var structureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenAdd(id, addEditOrganogramItemContract);

        // The request is keyed by mission id and carries the site of the new entity.
        availableMessageReceiversAndSendersRequestContainer.TryAdd(addEditOrganogramItemContract.MissionId, new AvailableMessageReceiversAndSendersRequestDto(addEditOrganogramItemContract.MissionId, entity.SiteId));

        await transactionScope.CommitAsync();

        // The refresh notification and the synchronization event come after the commit. They are
        // only reached once the data is stored.
        await CreateRefreshNotification(addEditOrganogramItemContract.MissionId);

        // The cast requires the contract to be the standard subtype. Any other subtype throws
        // InvalidCastException here, after the commit has already happened.
        await organogramSynchronizationSubservice.PublishCreateOrganogramAreaEvent((AddEditOrganogramStandardItemContract)addEditOrganogramItemContract, id, addEditOrganogramItemContract.MissionId, entity.DateCreated, entity.SiteId);

        return new AddOrganogramResultContract(id, true, structureChangeMessageData);
    }

    /// <summary>
    /// Returns the MissionId of the organogram area that represents this mission inside another
    /// mission's organogram. It returns null when the mission is not shown as an area anywhere.
    /// </summary>
    private async Task<Guid?> CheckExistingMissionArea(Guid missionId)
    {
#pragma warning disable CA1304 // Specify CultureInfo.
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
        // The query is not run here. The branches below each add their own filter to it.
        var siblings = organogramAreasRepository.GetMany(x => x.MissionId == addEditOrganogramItemContract.MissionId
            && x.ParentAreaId == addEditOrganogramItemContract.ParentId && x.DeleteDate == null);

        if (addEditOrganogramItemContract.Id.HasValue)
        {
            // SortingIndex is nullable. An item that is found but has a null index falls through
            // to the max-plus-one rule below.
            var currentIndex = await siblings.Where(x => x.Id == addEditOrganogramItemContract.Id.Value).Select(x => x.SortingIndex).FirstOrDefaultAsync();
            if (currentIndex.HasValue)
            {
                return currentIndex.Value;
            }
        }

        // Max over a nullable selector gives null when there are no live siblings. For example,
        // sibling indexes 0, 1 and 4 give 5, and no siblings give 0.
        var lastIndex = await siblings.MaxAsync(x => x.SortingIndex);
        return lastIndex.HasValue ? lastIndex.Value + 1 : 0;
    }

    /// <summary>
    /// Returns an unexecuted query, so callers can choose between single, list or any.
    /// </summary>
    private IQueryable<OrganogramArea> GetDataByPredicate(Expression<Func<OrganogramArea, bool>> predicate)
    {
        return organogramAreasRepository.GetMany(predicate);
    }

    /// <summary>
    /// All of the edit logic lives in EditItemAsync. The date and the flag are passed through
    /// unchanged.
    /// </summary>
    public Task<OperationResultContract> Edit(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateModified = null, bool isFontendLogic = true)
    {
        return EditItemAsync(addEditOrganogramItemContract, dateModified, isFontendLogic);
    }

    /// <summary>
    /// Matches the Dispatch areas of every live mission whose ParentMissionId equals the edited
    /// contract's MissionId.
    /// </summary>
    private async Task UpdateChildMissionDispatchAreaOnEdit(AddEditOrganogramItemContract addEditOrganogramItemContract)
    {
        // The dispatch areas of the child missions take the edited values; their own id, mission
        // and parent stay as stored.
        var childDispatchAreas = await organogramAreasRepository.GetMany(x => x.Mission.ParentMissionId == addEditOrganogramItemContract.MissionId
            && x.Type == OrganogramAreaTypeEnum.Dispatch && x.DeleteDate == null).ToListAsync();

        // Each child area is written with its own UpdateAsync call, not as one batch.
        foreach (var organogramArea in childDispatchAreas)
        {
            addEditOrganogramItemContract.ToUpdatedEntity(organogramArea, true);
            await organogramAreasRepository.UpdateAsync(organogramArea);
        }
    }

    /// <summary>
    /// Returns null when the contract is valid. Otherwise it returns a failed result with an empty
    /// id and a German message for the client.
    /// </summary>
    private async Task<AddOrganogramResultContract?> Validate(AddEditOrganogramItemContract contract)
    {
        // The duplicate check applies only when both name and abbreviation are filled in.
        // Mission-type areas pass even when a duplicate exists, although the duplicate query still
        // runs for them. A new item sends Guid.Empty as its own id.
        if (!string.IsNullOrEmpty(contract.Abbreviation) && !string.IsNullOrEmpty(contract.Name)
                && await IsNameOrAbbreviationDuplicated(contract.Id ?? Guid.Empty, contract.ParentId, contract.MissionId, contract.Name, contract.Abbreviation)
                && contract.Type != (int)OrganogramAreaTypeEnum.Mission)
        {
            return new AddOrganogramResultContract(Guid.Empty, false, new StructureChangeMessageDataContract(), $"{contract.Name} oder {contract.Abbreviation} ist in dieser Hierarchieebene bereits vergeben.");
        }

#pragma warning disable CA1307 // Specify StringComparison.
        // ExternalId must be unique within one mission. For a new item the contract Id is null, so
        // the x.Id != contract.Id condition holds for every row and any existing area with that
        // ExternalId fails the check.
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

    /// <summary>
    /// The empty phrase turns off text matching, so only the id filter narrows the result. The
    /// result is null when that area is deleted, belongs to another mission or has no symbol.
    /// </summary>
    public async Task<OrganogramAreaMarkerDto?> GetOrganogramForMap(Guid missionId, Guid organogramAreaId)
    {
        var organogramAreaContractResult = await GetOrganogramsForMap(missionId, string.Empty, oa => oa.Id == organogramAreaId);
        return organogramAreaContractResult.OrganogramAreas.FirstOrDefault();
    }

    private async Task<GetOrganogramAreasForMapContract> GetOrganogramsForMap(Guid missionId, string phrase, Expression<Func<OrganogramArea, bool>>? additionalPredicate)
    {
        // Only live areas of the mission that have a symbol can appear on the map.
        Expression<Func<OrganogramArea, bool>> predicate = (oa =>
            oa.DeleteDate == null && oa.MissionId == missionId &&
            oa.SymbolId != null);

        // Matching is case-insensitive because both sides are lower-cased, and it matches a
        // substring of either name or abbreviation. For example, the phrase "Ab" finds an area
        // named "Sector ab1".
        if (!phrase.IsNullOrEmpty())
            predicate = predicate.And<OrganogramArea>(oa =>
                oa.Name.ToLower().Contains(phrase.ToLower()) ||
                oa.Abbreviation.ToLower().Contains(phrase.ToLower()));

        if (additionalPredicate != null)
        {
            predicate = predicate.And<OrganogramArea>(additionalPredicate);
        }

        // Symbol is loaded with each area. The results are ordered by name before being projected
        // to marker DTOs.
        var organograms = await organogramAreasRepository.GetMany(predicate, "Symbol").OrderBy(x => x.Name).Select(x => new OrganogramAreaMarkerDto(x)).ToListAsync();

        return new GetOrganogramAreasForMapContract { OrganogramAreas = organograms };
    }

    /// <summary>
    /// Deletes an area only when it has no live children and no mission resources, with mission
    /// resources on a MissionArea not counting. Mission and enforcement areas are soft-deleted
    /// recursively. Other types are soft-deleted, their damages with them, and any linked mission is
    /// detached.
    /// </summary>
    public async Task<OperationResultContract> Delete(Guid id, bool deleteChildMissionForMissionArea = false)
    {
        using var _ = dataContextProvider.CreateSharedDataContextScope();

        // har underavdelningar
        var hasChildren = await organogramAreasRepository.GetMany(x => x.ParentAreaId == id && x.DeleteDate == null).AnyAsync();

        // Both guards throw before any data is changed, each with a translated client message key.
        if (hasChildren)
            throw new ValidationErrorException(new ValidationError()
            {
                MemberName = "OrganogramArea",
                ClientMessage = new TranslatedClientMessage("OrganogramValidation_OrganogramAreaWithChildrenCanNotBeDeleted")
            });

        //har uppdrag
        var hasMissionResources = await missionResourcesRepository.GetMany(x => x.OrganogramAreaId == id && x.OrganogramArea.Type != OrganogramAreaTypeEnum.Mission).AnyAsync();

        if (hasMissionResources)
            throw new ValidationErrorException(new ValidationError()
            {
                MemberName = "OrganogramArea",
                ClientMessage = new TranslatedClientMessage("OrganogramValidation_OrganogramAreaWithMissionResourcesCanNotBeDeleted")
            });

        // In the Mission and Enforcement branch no structure-change data is set, so the result
        // carries a default value for it.
        var deleteSectorResultContract = new DeleteSectorResultContract();

        //pga vi kollar på uppdrag för att radera så måste vi lägga in InclutdeMulipple
        var organogramArea =
            await organogramAreasRepository.GetSingleByIdAsync(id, "ParentArea", "Damages", "MissionResources", "Childrens", nameof(OrganogramArea.MissionAsOrganogramArea));

        // The linked mission is captured before the other branch clears MissionAsOrganogramArea.
        // That way the mission notification at the end still has it.
        var mission = organogramArea.MissionAsOrganogramArea;
        // This branch does not delete markers or damages and does not touch the linked mission. It
        // only stamps the area and its descendants.
        if (organogramArea.Type is OrganogramAreaTypeEnum.Mission or OrganogramAreaTypeEnum.Enforcement)
        {
            // för att ta bort rätt intervall
            await RecursiveSoftDeleteOrO(organogramArea);
            // History is written only for these types. The other branch records none here.
            await organogramHistoryService.AddHistory(organogramArea);
        }
        else
        {
            // The current user's role is an input to the structure-change data.
            var userSession = await userSessionManager.GetCurrentUserSession();

            // This is computed before the marker is removed and the area is stamped as deleted.
            deleteSectorResultContract.StructureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenDelete(organogramArea.Id, organogramArea.ParentAreaId, organogramArea.Type, userSession.CurrentRoleId);

            await organogramAreaMarkerSubservice.DeleteMarkerAsync(organogramArea);

            if (deleteChildMissionForMissionArea)
            {
                if (organogramArea != null && organogramArea.Type == OrganogramAreaTypeEnum.Mission && organogramArea.MissionAsOrganogramArea != null)
                {
                    organogramArea.MissionAsOrganogramArea.ParentMissionId = null; //Child mission should be detacheted from parent mission int the databse.
                    // här behöver vi göra edit på uppdraget
                    var missionInformationFormInputContract = new MissionInformationFormInputContract();
                    // The form contract is filled after ParentMissionId has been cleared, so the
                    // mission edit saves the detachment.
                    missionInformationFormInputContract.FillMissionInformationFormInputContract(organogramArea.MissionAsOrganogramArea);

                    await missionInformationService.Edit(missionInformationFormInputContract);
                }
            }

            //ta bort skada som representerar staber
            var deleteTime = DateTime.UtcNow;
            organogramArea.DeleteDate = deleteTime;
            // The link to the represented mission is removed on the area itself, and the mission
            // record is not deleted.
            organogramArea.MissionAsOrganogramAreaId = null;
            organogramArea.MissionAsOrganogramArea = null;
            organogramArea.ExternalId = null;//store organizations use this ExternalId to deside if an organogramarea have been added from another store organization 
            await organogramAreasRepository.UpdateAsync(organogramArea);

            // The damages are copied to a list first. Each one is stamped and has its marker
            // deleted, and then all of them are saved in one UpdateRangeAsync call.
            var damages = organogramArea.Damages.ToList();
            foreach (var damage in damages)
            {
                damage.DeleteDate = deleteTime;
                await damageMarkerSubservice.DeleteMarkerAsync(damage);
            }

            await damagesRepository.UpdateRangeAsync(damages);
        }

        // The delete event is published for both branches.
        await organogramSynchronizationSubservice.PublishDeleteOrganogramAreaEvent(id, organogramArea);

        // Clients of the area's own mission are refreshed. When this mission also appears as an
        // area in another mission's organogram, that mission is refreshed too.
        if (organogramArea?.MissionId is not null)
        {
            // Despite its name, this holds the id of the other mission, or null when there is
            // none.
            var hasParent = await CheckExistingMissionArea(organogramArea.MissionId!.Value);

            availableMessageReceiversAndSendersRequestContainer.TryAdd(organogramArea.MissionId!.Value, new AvailableMessageReceiversAndSendersRequestDto(organogramArea.MissionId!.Value, organogramArea.SiteId));
            await CreateRefreshNotification(organogramArea.MissionId);
            if (hasParent is not null)
                await CreateRefreshNotification(hasParent);
        }

        if (mission != null)
        {
            // The factory creates a new handler for each call. No cancellation token is passed, so
            // this step cannot be cancelled.
            var notification = missionNotificationHandlerFactory();
            await notification.Handle(new MissionNotification(mission,
                    MissionNotificationChangeType.Updated), CancellationToken.None);
        }

        // Success is set only when no step above has thrown.
        deleteSectorResultContract.Success = true;
        return deleteSectorResultContract;
    }

    /// <summary>
    /// Soft-deletes the area and, level by level, its live sub-areas with the same timestamp.
    /// </summary>
    private async Task RecursiveSoftDeleteOrO(OrganogramArea organogramArea, DateTime? deleteTime = null)
    {
        // The first call takes the current time, and every recursive call receives that same
        // value. Children are stamped before their parent, depth first, with one query per area.
        var deleteDate = deleteTime ?? DateTime.UtcNow;
        var children = await organogramAreasRepository.GetMany(x => x.ParentAreaId == organogramArea.Id && x.DeleteDate == null).ToListAsync();

        foreach (var child in children)
        {
            await RecursiveSoftDeleteOrO(child, deleteDate);
        }

        // The area is given a delete date and its ExternalId is cleared, the same as in the
        // non-recursive branch of Delete.
        organogramArea.DeleteDate = deleteDate;
        organogramArea.ExternalId = null;
        await organogramAreasRepository.UpdateAsync(organogramArea);
    }

    /// <summary>
    /// Moves the source's damages, resources, child areas and markers onto the destination, adds up
    /// the staff counts, moves the messages and soft-deletes the source. All of it commits
    /// together.
    /// </summary>
    public async Task<MergeSectorsResultContract> Merge(MergeContract mergeContract, DateTime? dateModified = null)
    {
        await using (var transactionScope = dataContextProvider.CreateTransactionScope())
        {
            // One timestamp marks the destination's modification, the children's modification, the
            // source's deletion and the merge event.
            var curentTime = dateModified ?? DateTime.UtcNow;

            // The structure-change data is read before any change, so it describes the tree as it
            // was before the merge.
            var structureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenMergeOrSubItem(mergeContract.SourceId, mergeContract.DestinationId, OrganogramStructureChangeModeEnum.Merge, mergeContract.RoleId);

            var source = await organogramAreasRepository.GetSingleByIdAsync(mergeContract.SourceId, "MissionResources", "Damages", "Childrens", "Markers");

            // Source.MissionId must be set, because .Value throws on null.
            var destination = await GetOrganogramAreaRecordAsync(source.MissionId.Value, mergeContract);

            // Damages, resources, children and markers are moved before the staff counts are added. Both run before
            // DateModified is set, so the destination carries the merge time and not a time set by
            // either helper.
            MergeProperties(source, destination, curentTime);
            MergeValues(source, destination);
            destination.DateModified = curentTime;

            await organogramAreasRepository.UpdateAsync(destination);
            // Messages are moved from the source area to the destination area.
            await messageReassignSubservice.ReassignMessageBetweenOrganogramAreas(source.Id, destination.Id);
            await organogramAreaMarkerSubservice.DeleteMarkerAsync(source);
            // The source is stamped only after its marker is removed. It is then saved together
            // with the destination.
            source.DeleteDate = curentTime;

            await organogramAreasRepository.UpdateRangeAsync(new List<OrganogramArea> { source, destination });

            // Both areas get a history entry: the destination with its new totals and the source
            // with its delete date.
            await organogramHistoryService.AddHistory(destination);
            await organogramHistoryService.AddHistory(source);

            if (destination?.MissionId != null)
                availableMessageReceiversAndSendersRequestContainer.TryAdd(destination.MissionId.Value, new AvailableMessageReceiversAndSendersRequestDto(destination.MissionId.Value, destination.SiteId));

            await transactionScope.CommitAsync();

            await CreateRefreshNotification(destination?.MissionId);

            // The event carries the source's mission and site, not the destination's.
            await organogramSynchronizationSubservice.PublishMergeOrganogramAreaEvent(mergeContract, source.Id, source.MissionId.Value, curentTime, source.SiteId);

            return new MergeSectorsResultContract { Success = true, StructureChangeMessageData = structureChangeMessageData };
        }
    }

    private async Task<OrganogramArea> GetOrganogramAreaRecordAsync(Guid missionId, MergeContract mergeContract)
    {

        // Without a DestinationId, the merge target is the mission's live Command area. Both
        // branches load resources, damages and children but not markers.
        if (!mergeContract.DestinationId.HasValue)
        {
            return await this.organogramAreasRepository.GetSingleAsync(a =>
                a.Type == OrganogramAreaTypeEnum.Command &&
                a.DeleteDate == null &&
                a.MissionId == missionId, new[] { nameof(OrganogramArea.MissionResources), nameof(OrganogramArea.Damages), nameof(OrganogramArea.Childrens) }
            );
        }
        else
        {
            return await this.organogramAreasRepository.GetSingleAsync(a =>
                a.Id == mergeContract.DestinationId.Value &&
                a.DeleteDate == null, new[] { nameof(OrganogramArea.MissionResources), nameof(OrganogramArea.Damages), nameof(OrganogramArea.Childrens) }
            );
        }
    }

    private void MergeProperties(OrganogramArea sourceEntity, OrganogramArea destinationEntity, DateTime dateModified)
    {
        // Only foreign keys and dates are changed in this method. Nothing is saved here, so the
        // changes become stored when the entities are updated in Merge.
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

            foreach (var child in sourceEntity.Childrens)
            {
                OrganogramArea? destinationParent = null;
                // The destination's parent is looked up again for each child.
                if (destinationEntity.ParentAreaId.HasValue)
                {
                    destinationParent = organogramAreasRepository.GetSingle(q => q.Id == destinationEntity.ParentAreaId);
                }

                // When the destination is a Group, the moved children become top-level areas.
                if (destinationEntity.Type == OrganogramAreaTypeEnum.Group)
                {
                    child.ParentAreaId = null;
                }
                else
                {
                    // When the destination has no parent, the children go under the destination.
                    // When it has a parent, they go under that parent's parent. For example, with
                    // R above P above D, a child moves under R, and if P is top-level the child
                    // becomes top-level.
                    child.ParentAreaId = destinationParent is null ? destinationEntity.Id : destinationParent.ParentAreaId;
                }
                child.DateModified = dateModified;
            }

            // The marker history follows the area, so the destination keeps the source's earlier
            // marker entries.
            foreach (var organogramAreaMarkerHistory in sourceEntity.Markers)
            {
                organogramAreaMarkerHistory.OrganogramAreaId = destinationEntity.Id;
            }
        }
    }

    /// <summary>
    /// Adds the three staff counts onto the destination and leaves the source's values unchanged.
    /// For example, staff of 5 and 3 become 8 on the destination.
    /// </summary>
    internal static void MergeValues(OrganogramArea sourceEntity, OrganogramArea destinationEntity)
    {
        destinationEntity.ActualStaff += sourceEntity.ActualStaff;
        destinationEntity.ActualResourceLeader += sourceEntity.ActualResourceLeader;
        destinationEntity.ActualGroupLeader += sourceEntity.ActualGroupLeader;
    }

    public async Task<SearchOrganogramResultContract> SearchOrganogramAreas(SearchOrganogramInputContract searchOrganogramInputContract)
    {
        // When IsTree is true, the parent condition always holds, so every area the repository
        // returns is searched. Otherwise the search covers only the children of ParentId. A hit on
        // name, abbreviation, leader or any mission-resource name selects the area, and only ids
        // are returned.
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

            // Without a given time, the current UTC time is used.
            var modified = (dateModified == null) ? DateTime.UtcNow : (DateTime)dateModified;
            var organogramArea = await organogramAreasRepository.GetSingleByIdAsync(organogramAreaId);
            // Only the description and the modification time change.
            organogramArea.Description = editOrganogramDataContract.AreaDescription;
            organogramArea.DateModified = modified;
            await organogramAreasRepository.UpdateAsync(organogramArea);
            await organogramHistoryService.AddHistory(organogramArea);
            // The area must belong to a mission, because .Value throws on null.
            await organogramSynchronizationSubservice.PublishUpdateDataEvent(editOrganogramDataContract, organogramAreaId, organogramArea.MissionId!.Value, modified, organogramArea.SiteId);
            string missionExternalId = missionsRepository.GetMissionExternalId(organogramArea.MissionId);

            // The mediator notification is published last, after the save, the history and the
            // sync event, and it carries the mission's external id.
            await mediator.Publish(new OrganogramAreaDataChangeNotification(organogramArea, missionExternalId));
            return new OperationResultContract();
        }
    }

    public async Task<OperationResultContract> ShareMission(OrganogramShareMissionContract shareMissionContract)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // The area is loaded and checked before the share request is built.
            var organogramArea = await organogramAreasRepository.GetSingleByIdAsync(shareMissionContract.OrganogramAreaId);

            await ValidateShare(organogramArea);

            // ValidateShare has already thrown when either id is missing, so both values are set
            // here.
            return await missionShareService.ShareToDepartment(new Contracts.Missions.MissionShare.MissionShareToDepartmentContract
            {
                OrganogramAreaId = shareMissionContract.OrganogramAreaId,
                DepartmentStationId = organogramArea.DepartmentStationId!.Value,
                MissionId = organogramArea.MissionId.GetValueOrDefault(),
                ShareStatus = shareMissionContract.ShareStatus
            });
        }
    }

    /// <summary>
    /// Throws InvalidOperationException when the area has no department station or no mission. It
    /// also throws when the station is the current user's own department station.
    /// </summary>
    private async Task ValidateShare(OrganogramArea organogramArea)
    {
        _ = organogramArea.DepartmentStationId ?? throw new InvalidOperationException("Cannot share by Organogram when DepartmentStation not set.");

        _ = organogramArea.MissionId ?? throw new InvalidOperationException("Cannot share by Organogram when Mission not set.");

        var session = await userSessionManager.GetCurrentUserSession();
        if (organogramArea.DepartmentStationId == session.DepartmentStationId)
        {
            throw new InvalidOperationException("Cannot share for current user department.");
        }
    }

    /// <summary>
    /// All of the sorting work is done by Sort; the date is passed through unchanged.
    /// </summary>
    public Task<SortSectorsResultContract> SortAsync(SortContract sortContract, DateTime? dateModified = null)
    {
        return Sort(sortContract, dateModified);
    }
}
