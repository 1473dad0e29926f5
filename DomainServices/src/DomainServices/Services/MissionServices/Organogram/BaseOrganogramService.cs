/*
 * Provides the shared organogram-area operations of a mission, generic over the area entity type
 * it stores. It finds the resources that fit an area, assigns and unassigns mission resources,
 * switches an area's leading resource, moves an area under another as a subsector or substaging,
 * adds a top Command area, and lists leaders and radio channels. Writes go through repositories
 * inside transaction or shared data-context scopes opened from the data context provider. After a
 * change, most write paths queue a message receiver and sender refresh for the mission, tell
 * connected clients the organogram changed, publish a synchronization event and publish a MediatR
 * notification.
 */
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Extensions;
using Common;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Dto.Mission.Organogram;
using DomainServices.Dto.OrganogramAreas;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.OrganogramAreas;
using DomainServices.Interfaces.Resources;
using DomainServices.Notifications.Grpc;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;

namespace DomainServices.Services.MissionServices.Organogram;

/// <summary>
/// Base for the concrete organogram services; TEntity is the area subtype the area repository reads
/// and writes, and areas reached through navigation properties typed as OrganogramArea are cast to
/// TEntity before being passed to that repository.
/// </summary>
internal abstract class BaseOrganogramService<TEntity>
    where TEntity : OrganogramArea
{
    /// <summary>
    /// Opens the transaction and shared data-context scopes that group the repository writes of one
    /// operation.
    /// </summary>
    protected IDataContextProvider<DataEntitiesContext> dataContextProvider;
    protected IRepository<TEntity> organogramAreasRepository;
    protected IRepository<Symbol> symbolsRepository;
    protected IRepository<User> usersRepository;
    protected IRepository<MissionResource> missionResourcesRepository;
    protected IRepository<OrganogramAbbreviation> organogramAbbreviationsRepository;
    protected readonly IStructureChangeSubservice structureChangeSubservice;
    protected IResourceStaffSubservice resourceStaffSubservice;
    protected readonly IResourceQueryingService resourceQueryingService;
    /// <summary>
    /// Collects requests to refresh the available message receivers and senders; every call here
    /// passes the mission id as the first argument of TryAdd.
    /// </summary>
    protected readonly IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer;
    protected readonly IUserSessionManager userSessionManager;
    /// <summary>
    /// Publishes the assign, unassign, leader and structure events, each with the area id, mission
    /// id, modification time and site id of the change.
    /// </summary>
    protected readonly IOrganogramSynchronizationSubservice organogramSynchronizationSubservice;
    protected readonly IOrganogramAreaMarkerSubservice organogramAreaMarkerSubservice;
    /// <summary>
    /// Used only through CreateRefreshNotification to tell connected clients that a mission's
    /// organogram changed.
    /// </summary>
    protected readonly IMissionOrganogramClientNotifier missionOrganogramClientNotifier;
    private readonly IOrganogramDepartmentService organogramDepartmentService;
    protected readonly IOrganogramHistorySubservice organogramHistoryService;
    /// <summary>
    /// Publishes the in-process notifications such as AssignResourceToOrganogramNotification and
    /// the area data change notifications.
    /// </summary>
    protected readonly IMediator mediator;
    private readonly IRepository<Mission> missionRepository;
    protected readonly IMissionShareService missionShareService;
    protected readonly IRepository<MissionShareConfiguration> missionShareConfigurationRepository;


    /// <summary>
    /// Only assigns fields; no dependency is called here, so building the service touches no data.
    /// </summary>
    public BaseOrganogramService(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<TEntity> organogramAreasRepository,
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
        IRepository<MissionShareConfiguration> missionShareConfigurationRepository
    )
    {
        this.dataContextProvider = dataContextProvider;
        this.organogramAreasRepository = organogramAreasRepository;
        this.symbolsRepository = symbolsRepository;
        this.usersRepository = usersRepository;
        this.missionResourcesRepository = missionResourcesRepository;
        this.organogramAbbreviationsRepository = organogramAbbreviationsRepository;
        this.structureChangeSubservice = structureChangeSubservice;
        this.resourceStaffSubservice = resourceStaffSubservice;
        this.resourceQueryingService = resourceQueryingService;
        this.availableMessageReceiversAndSendersRequestContainer = availableMessageReceiversAndSendersRequestContainer;
        this.userSessionManager = userSessionManager;
        this.organogramDepartmentService = organogramDepartmentService;
        this.organogramAreaMarkerSubservice = organogramAreaMarkerSubservice;
        this.organogramSynchronizationSubservice = organogramSynchronizationSubservice;
        this.organogramHistoryService = organogramHistoryService;
        this.missionOrganogramClientNotifier = missionOrganogramClientNotifier;
        this.mediator = mediator;

        this.missionRepository = missionRepository;
        this.missionShareService = missionShareService;
        this.missionShareConfigurationRepository = missionShareConfigurationRepository;
    }

    /// <summary>
    /// Total staff is the sum of the three actual counters; for example 1 resource leader, 2 group
    /// leaders and 9 staff give 12.
    /// </summary>
    protected static int CalculateAllStaff(OrganogramArea organogramArea)
    {
        return organogramArea.ActualResourceLeader + organogramArea.ActualGroupLeader + organogramArea.ActualStaff;
    }

    /// <summary>
    /// Copies the abbreviation field by field into the form contract; the radio channel is
    /// flattened to its name, and a missing channel becomes an empty string, so the RadioChannel
    /// navigation must be loaded for a name to appear.
    /// </summary>
    protected static GetOrganogramFormAbbreviationContract CreateAbbreviationContract(OrganogramAbbreviation abbreviation)
    {
        return new GetOrganogramFormAbbreviationContract()
        {
            Text = abbreviation.Abbreviation,
            Email = abbreviation.Email,
            Fax = abbreviation.Fax,
            Id = abbreviation.Id,
            Information = abbreviation.Information,
            Mobile = abbreviation.MobilePhoneNumber,
            Name = abbreviation.Name,
            Phone = abbreviation.PhoneNumber,
            RadioCall = abbreviation.RadioCall,
            SymbolId = abbreviation.SymbolId,
            RadioChannel = abbreviation.RadioChannel?.Name ?? string.Empty,
            SectorLeadingChannel = abbreviation.SectorLeadingChannel,
            StagingLeadingChannel = abbreviation.StagingLeadingChannel,
            SymbolLabel = abbreviation.SymbolLabel,
            DepartmentStationId = abbreviation.DepartmentStationId
        };
    }

    /// <summary>
    /// Maps an area type to the resource mission status whose resources may be placed in it:
    /// Sector and Subsector take Mission, Staging and Subitem take Staging.
    /// Any other type falls through to the enum default, so callers get that default status rather
    /// than an error.
    /// </summary>
    private ResourceMissionStatusEnum GetMissionStatusForOrganogramAreaType(OrganogramAreaTypeEnum organogramAreaType)
    {
        ResourceMissionStatusEnum status = default(ResourceMissionStatusEnum);
        switch (organogramAreaType)
        {
            case OrganogramAreaTypeEnum.Sector:
                {
                    status = ResourceMissionStatusEnum.Mission;
                    break;
                }


            case OrganogramAreaTypeEnum.Staging:
                {
                    status = ResourceMissionStatusEnum.Staging;
                    break;
                }


            case OrganogramAreaTypeEnum.Subsector:
                {
                    status = ResourceMissionStatusEnum.Mission;
                    break;
                }


            case OrganogramAreaTypeEnum.Subitem:
                {
                    status = ResourceMissionStatusEnum.Staging;
                    break;
                }
        }

        return status;
    }

    /// <summary>
    /// Returns the resources of the area's mission whose mission status matches the area type, with
    /// the staff total of that status. A caller's search contract is reused and changed in place:
    /// its MissionId and ResourceMissionStatus are overwritten, while other filters such as
    /// ResourceService are kept.
    /// </summary>
    public async Task<GetOrganogramAvailableResourcesContract> GetOrganogramAvailableResourcesForOrganogramArea(Guid id, GetResourceListSearchContract resourcesSearchContract = null)
    {
        // The area must exist and have Type and MissionId set, since both are read through Value
        // below.
        TEntity organogramArea = await organogramAreasRepository.GetFirstOrDefaultAsync(a => a.Id == id);
        ResourceMissionStatusEnum status = GetMissionStatusForOrganogramAreaType(organogramArea.Type.Value);
        if (resourcesSearchContract == null)
        {
            resourcesSearchContract = new GetResourceListSearchContract();
        }

        resourcesSearchContract.MissionId = organogramArea.MissionId.Value;
        // ( #45850 ) - Filter selects the resources of the same type with the area they belong. 
        resourcesSearchContract.ResourceMissionStatus = status;
        // The query result holds separate lists and staff totals per status; only the one matching
        // the requested status is used.
        GetResourceListContract foundResources = await resourceQueryingService.GetResources(resourcesSearchContract);
        // Picks the list and staff total of the requested status; a status outside these four arms
        // throws InvalidOperationException.
        return status switch
        {
            ResourceMissionStatusEnum.Staging => new GetOrganogramAvailableResourcesContract()
            {
                CalculatedStaff = foundResources.StagingStaff.StaffCalculated,
                Resources = foundResources.StagingResources
            },
            ResourceMissionStatusEnum.Mission => new GetOrganogramAvailableResourcesContract()
            {
                CalculatedStaff = foundResources.MissionStaff.StaffCalculated,
                Resources = foundResources.MissionResources
            },
            ResourceMissionStatusEnum.Finished => new GetOrganogramAvailableResourcesContract()
            {
                CalculatedStaff = foundResources.FinishedStaff.StaffCalculated,
                Resources = foundResources.FinishedResources
            },
            ResourceMissionStatusEnum.Available => new GetOrganogramAvailableResourcesContract()
            {
                CalculatedStaff = foundResources.AvailableStaff.StaffCalculated,
                Resources = foundResources.AvailableResources
            },
            _ => throw new InvalidOperationException(),
        };
    }

    /// <summary>
    /// Updates assigned & unassigned resources to organogram area
    /// </summary>
    /// <param name="organogramAreaId">organogram area containing resources</param>
    /// <param name="updateAsignContract">Resource ids to assign and unassign, and the optional new resource leader</param>
    /// <param name="dateModified">Optional date to use for updating models</param>
    public async Task<OperationResultContract> UpdateResourceAssignmentToOrganogramItem(Guid organogramAreaId, UpdateResourceAssignToOrganogramContract updateAsignContract, DateTime? dateModified = null)
    {
        // The transaction is opened before any change so the rollback after the leader check can
        // discard the assignments made earlier in this call.
        using var dbTransaction = dataContextProvider.CreateTransactionScope();
        // The area is loaded once and reused for every assignment in the loop.
        TEntity organogramArea = await organogramAreasRepository.GetFirstOrDefaultAsync(a => a.Id == organogramAreaId);
        DateTime modified = dateModified ?? DateTime.UtcNow;

        Guid[] assignedIds = updateAsignContract.AssignedResourceIds;
        // Each assignment checks the resource's status against the area type; a mismatch throws
        // out of this method before the commit is reached.
        foreach (Guid resourceId in assignedIds)
        {
            await AssignResourceToOrganogramItem(organogramArea, resourceId, modified);
        }

        Guid[] unassignedIds = updateAsignContract.UnassignedResourceIds;
        foreach (Guid resourceId in unassignedIds)
        {
            // Unassignment matches on both resource id and area id, so an id not currently in this
            // area changes nothing and is not reported.
            await UnassignResourceFromOrganogramItem(organogramAreaId, resourceId, dateModified);
        }

        // (Only lower hierarchy level Subitem can have more than 1 leader unit)
        if (updateAsignContract.NewLeaderResourceId != null &&
            updateAsignContract.NewLeaderResourceId != Guid.Empty)
        {
            // An explicit new leader goes through UpdateOrganogramAreaLeader, which clears the
            // flag of another leading resource in the area before setting the new one.
            await UpdateOrganogramAreaLeader(organogramAreaId, updateAsignContract.NewLeaderResourceId);
        }
        else
        {   
            // Without a new leader, the fitting resources are queried again, narrowed to
            // ResourceService Other, and their leading flags counted. The query is keyed by the
            // area's mission and status, so the count covers every resource it returns for that
            // mission, not only those in this area. For example, three returned resources with two
            // reporting IsOrganogramLeadingResource give a count of 2, and the call rolls back and
            // throws ArgumentException.
            var availableResources = await GetOrganogramAvailableResourcesForOrganogramArea(organogramAreaId, new GetResourceListSearchContract() { ResourceService = ResourceServicesEnum.Other });
            int newLeadersCount = availableResources.Resources.Where(d => d.IsOrganogramLeadingResource).Count();
            if (newLeadersCount > 1)
            {
                await dbTransaction.RollbackAsync();
                // Expecting exception here
                throw new ArgumentException("Resources in sector can have only one leader");
            }
        }

        // Reached only when every assignment passed its status check and no more than one leader
        // was counted.
        await dbTransaction.CommitAsync();

        return new OperationResultContract(success: true);
    }

    /// <summary>
    /// Assign resource to organogram item
    /// </summary>
    /// <param name="dateModified">Optional date to set modification timestamp to</param>
    public async Task<OperationResultContract> AssignResourceToOrganogramItem(Guid organogramAreaId, Guid resourceId, DateTime? dateModified)
    {
        using var dbTransaction = dataContextProvider.CreateTransactionScope();
        TEntity organogramArea = await organogramAreasRepository.GetFirstOrDefaultAsync(a => a.Id == organogramAreaId);
        DateTime modified = dateModified ?? DateTime.UtcNow;

        var result = await AssignResourceToOrganogramItem(organogramArea, resourceId, modified);

        dbTransaction.Commit();

        return result;
    }

    /// <summary>
    /// Moves one mission resource into the area after checking that its status matches the area
    /// type. It then queues a receiver and sender refresh, notifies clients, publishes the
    /// synchronization assign event and publishes an AssignResourceToOrganogramNotification
    /// carrying both the old and the new area.
    /// </summary>
    private async Task<OperationResultContract> AssignResourceToOrganogramItem(TEntity organogramArea, Guid resourceId, DateTime modified)
    {
        // The OrganogramArea and Resource navigations are loaded because the previous area's
        // ExternalId and the resource's ExternalId are read further down.
        MissionResource missionResource = await missionResourcesRepository.GetFirstOrDefaultAsync(
            e => e.Id == resourceId,
            nameof(DomainModel.Entitites.MissionResource.OrganogramArea),
            nameof(Resource)
        );

        var status = GetMissionStatusForOrganogramAreaType(organogramArea.Type!.Value);

        // Example: a resource with Staging status cannot go into a Sector area, since Sector maps
        // to Mission; the error carries a translated message key rather than text.
        if (missionResource.ResourceMissionStatusEnum != status)
        {
            throw new ValidationErrorException(
                new ValidationError
                {
                    MemberName = nameof(organogramArea),
                    ClientMessage = new TranslatedClientMessage("Organogram_InvalidMissionResourceStatus")
                });
        }

        // Save organogram area id before updating it
        Guid? previousOrganogramAreaId = missionResource.OrganogramAreaId;
        // Read before OrganogramAreaId changes so the notification can report where the resource
        // came from; both values are null when the resource had no area.
        string? previousOrganogramAreaExternalId = missionResource.OrganogramArea?.ExternalId;
        missionResource.OrganogramAreaId = organogramArea.Id;
        missionResource.DateModified = modified;
        await missionResourcesRepository.UpdateAsync(missionResource);

        // End sending messages for mission
        availableMessageReceiversAndSendersRequestContainer.TryAdd(
            missionResource.MissionId,
            new AvailableMessageReceiversAndSendersRequestDto(
                missionResource.MissionId,
                missionResource.SiteId
            )
        );

        await CreateRefreshNotification(missionResource.MissionId);

        await organogramSynchronizationSubservice.PublishAssignResourceEvent(
            new AssignResourceToOrganogramContract
            {
                ResourceId = resourceId
            },
            organogramArea.Id,
            organogramArea.MissionId!.Value,
            modified,
            organogramArea.SiteId
        );

        // The mission's external id is looked up once and only used in the notification below.
        var missionExternalId = missionRepository.GetMissionExternalId(organogramArea.MissionId);

        await mediator.Publish(
            new AssignResourceToOrganogramNotification
            {
                DateModified = modified,
                ExternalId = missionResource.Resource.ExternalId,
                Name = missionResource.Name,
                Id = missionResource.Id,
                RadioCall = missionResource.RadioCall,
                OldOrganogramAreaId = previousOrganogramAreaId,
                OldOrganogramAreaExternalId = previousOrganogramAreaExternalId,
                OrganogramAreaExternalId = organogramArea.ExternalId,
                OrganogramAreaId = organogramArea.Id,
                MissionId = missionResource.MissionId,
                MissionExternalId = missionExternalId,
                MissionResource = missionResource
            }
        );

        return new OperationResultContract(success: true);
    }

    /// <summary>
    /// Removes a resource from the given area only when it currently belongs to that area;
    /// otherwise nothing is changed and success is still returned.
    /// </summary>
    public async Task<OperationResultContract> UnassignResourceFromOrganogramItem(Guid organogramAreaId, Guid resourceId, DateTime? dateModified)
    {
        // Uses a shared data-context scope rather than a transaction, so this method commits
        // nothing itself.
        using var scope = dataContextProvider.CreateSharedDataContextScope();

        DateTime modified = dateModified ?? DateTime.UtcNow;
        MissionResource missionResource = await missionResourcesRepository.GetFirstOrDefaultAsync(
            e => e.Id == resourceId && e.OrganogramAreaId == organogramAreaId,
            nameof(MissionResource.OrganogramArea),
            nameof(MissionResource.Resource)
        );

        if (missionResource is not null)
        {
            missionResource.OrganogramAreaId = null;
            // The leader flag is cleared as well, so a resource that led this area is no longer
            // marked as leading once it leaves.
            missionResource.IsOrganogramAreaLeadingResource = false;
            OrganogramArea organogramArea = missionResource.OrganogramArea;
            if (organogramArea is not null)
            {
                // The area's leader, group leader and staff counters are set to zero rather than
                // reduced by this resource, and a history entry records the reset.
                organogramArea.ActualGroupLeader = 0;
                organogramArea.ActualResourceLeader = 0;
                organogramArea.ActualStaff = 0;
                await organogramAreasRepository.UpdateAsync(organogramArea as TEntity);
                await organogramHistoryService.AddHistory(organogramArea);
            }
            missionResource.DateModified = modified;
            await missionResourcesRepository.UpdateAsync(missionResource);

            // End sending messages for mission
            availableMessageReceiversAndSendersRequestContainer.TryAdd(
                missionResource.MissionId,
                new AvailableMessageReceiversAndSendersRequestDto(
                    missionResource.MissionId,
                    missionResource.SiteId
                )
            );

            await CreateRefreshNotification(missionResource.MissionId);

            // The event uses the area id argument, which the query above already required to equal
            // the resource's former area.
            await organogramSynchronizationSubservice.PublishUnassignResourceEvent(
                new AssignResourceToOrganogramContract
                {
                    ResourceId = resourceId
                },
                organogramAreaId,
                organogramArea.MissionId!.Value,
                modified,
                organogramArea.SiteId
            );

            var missionExternalId = missionRepository.GetMissionExternalId(organogramArea.MissionId);
            // Only the old area fields are filled and the new area fields are left unset, so
            // receivers see the resource leaving the area with no destination.
            await mediator.Publish(new AssignResourceToOrganogramNotification
            {
                DateModified = modified,
                ExternalId = missionResource.Resource.ExternalId,
                Name = missionResource.Name,
                Id = missionResource.Id,
                RadioCall = missionResource.RadioCall,
                OldOrganogramAreaId = organogramArea.Id,
                OldOrganogramAreaExternalId = organogramArea.ExternalId,
                MissionId = missionResource.MissionId,
                MissionExternalId = missionExternalId,
                MissionResource = missionResource
            });
        }

        return new OperationResultContract(success: true);
    }

    /// <summary>
    /// Delegates to the resource querying service, which looks the resources up by area id.
    /// </summary>
    public Task<List<GetResourceContract>> GetResourcesAssignedToOrganogramItem(Guid organogramAreaId)
    {
        return resourceQueryingService.GetResourcesByOrganogramId(organogramAreaId);
    }

    /// <summary>
    /// Makes resourceId the leading resource of the area, or clears the current leader when
    /// resourceId is null. It clears the flag of one other leading resource found in the area, sets
    /// the flag on the new leader if that resource is in the area, copies the leader's non-blank
    /// contact fields onto the area, then notifies clients and publishes an assign or unassign
    /// leader event.
    /// </summary>
    public async Task<OperationResultContract> UpdateOrganogramAreaLeader(Guid organogramAreaId, Guid? resourceId, DateTime? dateModified = null, string organogramAreaExternalId = "")
    {
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        DateTime modified = dateModified ?? DateTime.UtcNow;
        MissionResource leaderMissionResource = await missionResourcesRepository.GetFirstOrDefaultAsync(
            e => e.OrganogramAreaId == organogramAreaId && e.IsOrganogramAreaLeadingResource && e.Id != resourceId,
            nameof(MissionResource.OrganogramArea)
        );
        // Holds whichever area was touched; it stays null when no old leader was cleared and no
        // new leader was found, and then no synchronization event is published.
        OrganogramArea? organogramArea = null;
        if (leaderMissionResource != null)
        {
            leaderMissionResource.IsOrganogramAreaLeadingResource = false;
            await missionResourcesRepository.UpdateAsync(leaderMissionResource);
            organogramArea = leaderMissionResource.OrganogramArea;
        }
        if (resourceId != null)
        {
            MissionResource newLeaderMissionResource = await missionResourcesRepository.GetFirstOrDefaultAsync(
                e => e.OrganogramAreaId == organogramAreaId && e.Id == resourceId,
                nameof(MissionResource.OrganogramArea),
                nameof(MissionResource.Resource),
                nameof(MissionResource.RadioChannel)
            );
            // A resource that is not in this area is ignored: no flag is set and the area is not
            // updated.
            if (newLeaderMissionResource != null)
            {
                newLeaderMissionResource.IsOrganogramAreaLeadingResource = true;
                await missionResourcesRepository.UpdateAsync(newLeaderMissionResource);

                organogramArea = newLeaderMissionResource.OrganogramArea;
                if (organogramArea != null)
                {
                    organogramArea.DateModified = modified;
                    // Each contact field is overwritten only when the leader's value is not blank,
                    // so a leader with an empty phone keeps the area's existing phone.
                    organogramArea.PhoneNumber = newLeaderMissionResource.Phone.IsNullOrWhiteSpace() ? organogramArea.PhoneNumber : newLeaderMissionResource.Phone;
                    organogramArea.Mobile = newLeaderMissionResource.Mobile.IsNullOrWhiteSpace() ? organogramArea.Mobile : newLeaderMissionResource.Mobile;
                    organogramArea.Email = newLeaderMissionResource.Email.IsNullOrWhiteSpace() ? organogramArea.Email : newLeaderMissionResource.Email;
                    organogramArea.RadioCall = newLeaderMissionResource.RadioCall.IsNullOrWhiteSpace() ? organogramArea.RadioCall : newLeaderMissionResource.RadioCall;
                    // The channel name comes from the RadioChannel navigation loaded in the query
                    // above; a leader without a channel keeps the area's channel.
                    organogramArea.RadioChannel = string.IsNullOrWhiteSpace(newLeaderMissionResource.RadioChannel?.Name) ? organogramArea.RadioChannel : newLeaderMissionResource.RadioChannel?.Name;
                    await organogramAreasRepository.UpdateAsync(organogramArea as TEntity);
                    await organogramHistoryService.AddHistory(organogramArea);

                    var missionExternalId = missionRepository.GetMissionExternalId(organogramArea.MissionId);

                    // Send notification
                    await mediator.Publish(new AssignResourceToOrganogramNotification
                    {
                        DateModified = modified,
                        ExternalId = newLeaderMissionResource.Resource.ExternalId,
                        Name = newLeaderMissionResource.Name,
                        Id = newLeaderMissionResource.Id,
                        RadioCall = newLeaderMissionResource.RadioCall,
                        OldOrganogramAreaId = organogramArea.Id,
                        OrganogramAreaId = organogramArea.Id,
                        OldOrganogramAreaExternalId = organogramArea.ExternalId,
                        OrganogramAreaExternalId = organogramAreaExternalId,
                        MissionId = newLeaderMissionResource.MissionId,
                        MissionExternalId = missionExternalId,
                        MissionResource = newLeaderMissionResource
                    });
                }
            }
        }

        // When no area was touched the mission id is null, and CreateRefreshNotification falls
        // back to the session's current mission.
        await CreateRefreshNotification(organogramArea?.MissionId);

        if (organogramArea != null)
        {
            // A null resourceId means the leader was removed, so the unassign event is published;
            // otherwise the assign event names the new leader.
            if (resourceId is null)
            {
                await organogramSynchronizationSubservice.PublishUnassignLeaderOrganogramAreaEvent(
                    organogramAreaId,
                    organogramArea.MissionId!.Value,
                    modified,
                    organogramArea.SiteId
                );
            }
            else
            {
                await organogramSynchronizationSubservice.PublishAssignLeaderOrganogramAreaEvent(
                    resourceId.Value,
                    organogramAreaId,
                    organogramArea.MissionId!.Value,
                    modified,
                    organogramArea.SiteId
                );
            }
        }

        return new OperationResultContract();
    }

    /// <summary>
    /// Gets the resources of organogram area with the calculated staff
    /// </summary>
    public async Task<List<GetOrganogramDataResourceContract>> GetOrganogramDataResources(Guid organogramAreaId)
    {
        // Selects resources that are not deleted and not grouped under another resource. Both OR
        // branches require the mission to have a MissionAsOrganogramArea and the resource's area
        // to equal the id; they differ only in whether that mission area is this area, so together
        // they match any such resource in the area. Resource type and radio channel are loaded
        // through Resource.
        var resources = await missionResourcesRepository.GetMany(
            a => a.DeleteDate == null && a.GroupingMissionResourceId == null && (a.Mission.MissionAsOrganogramArea != null && a.Mission.MissionAsOrganogramArea.Id == organogramAreaId && a.OrganogramAreaId == organogramAreaId || a.Mission.MissionAsOrganogramArea != null && a.Mission.MissionAsOrganogramArea.Id != organogramAreaId && a.OrganogramAreaId == (Guid?)organogramAreaId),
            nameof(MissionResource.Resource),
            nameof(MissionResource.Resource) + "." + nameof(DomainModel.Entitites.Resource.ResourceType),
            nameof(MissionResource.Resource) + "." + nameof(DomainModel.Entitites.Resource.RadioChannel)
        ).ToListAsync();

        // Staff figures are computed per resource in memory, after the query has been run.
        return resources.Select(s => new GetOrganogramDataResourceContract(s)
        {
            Staff = resourceStaffSubservice.GetResourceStaffContract(new GetResourceStaffDto(s))
        }).ToList();
    }

    /// <summary>
    /// Moves a source area under the destination, or to the top when DestinationId is null, and
    /// writes it without committing. Callers own the transaction, publish events and commit only
    /// when the result reports success.
    /// </summary>
    private async Task<AddSubItemResultContract> AddSubItem(AddSubItemContract contract, OrganogramStructureChangeModeEnum organogramStructureChangeMode, DateTime? dateModified = null)
    {
        DateTime modifyDate = dateModified ?? DateTime.UtcNow;

        TEntity organogramItemSource = await organogramAreasRepository.GetSingleByIdAsync(contract.SourceId, id => $"Cannot find organogram item with id {id}", nameof(OrganogramArea.Childrens));

        // Levels of source and destination decide below whether the source's children move with
        // it.
        int sourceLevel = await OrganogramHelper.CalculateLevel(organogramItemSource, organogramAreasRepository);

        // A null destination is treated as level 1.
        int destinationLevel = 1;

        if (contract.DestinationId != null)
        {
            destinationLevel = await OrganogramHelper.CalculateLevel(await organogramAreasRepository.GetSingleByIdAsync(contract.DestinationId.Value, id => $"Cannot find organogram item with id {id}", nameof(OrganogramArea.Childrens)), organogramAreasRepository);
        }

        // The structure change message data is built before the parent ids are changed below.
        StructureChangeMessageDataContract structureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenMergeOrSubItem(
            organogramItemSource.Id,
            contract.DestinationId,
            organogramStructureChangeMode,
            contract.RoleId
        );

        // When the destination has a higher level than the source, the source's children are
        // handed to the source's own parent so the source moves alone. Example: a source at level
        // 2 with a destination at level 3 gives its children its own parent.
        if (destinationLevel > sourceLevel)
        {
            foreach (var item in organogramItemSource.Childrens)
            {
                item.ParentAreaId = organogramItemSource.ParentAreaId;
                item.DateModified = modifyDate;
            }
        }

        organogramItemSource.ParentAreaId = contract.DestinationId;
        organogramItemSource.DateModified = modifyDate;

        // Checked after the new parent is set, so the name and abbreviation are compared with the
        // areas that will be its siblings.
        var isDuplicate = await IsNameOrAbbreviationDuplicated(organogramItemSource.Id, organogramItemSource.ParentAreaId, organogramItemSource.MissionId.GetValueOrDefault(),
            organogramItemSource.Name, organogramItemSource.Abbreviation);

        // On a duplicate nothing is written through the repository, and the callers leave their
        // transaction uncommitted; the message names the area's name and abbreviation.
        if (isDuplicate is true)
            return new AddSubItemResultContract
            {
                Success = false,
                Message = $"{organogramItemSource.Name} oder {organogramItemSource.Abbreviation} ist in dieser Hierarchieebene bereits vergeben."
            };

        // The source is saved and a history entry is added only after the duplicate check has
        // passed.
        await organogramAreasRepository.UpdateAsync(organogramItemSource);
        await organogramHistoryService.AddHistory(organogramItemSource);
        if (organogramItemSource.MissionId.HasValue)
        {
            availableMessageReceiversAndSendersRequestContainer.TryAdd(
                organogramItemSource.MissionId.Value,
                new AvailableMessageReceiversAndSendersRequestDto(
                    organogramItemSource.MissionId.Value,
                    organogramItemSource.SiteId
                )
            );
        }

        // MissionId is read through Value, so a successful move requires the source area to have a
        // mission.
        return new AddSubItemResultContract
        {
            Success = true,
            StructureChangeMessageData = structureChangeMessageData,
            OrganogramItemSourceId = organogramItemSource.Id,
            MissionId = organogramItemSource.MissionId.Value,
            ModificationDate = modifyDate,
            SiteId = organogramItemSource.SiteId
        };
    }

    /// <summary>
    /// Runs AddSubItem in MergeAsSubsector mode inside a transaction. On success the subsector
    /// event is published before the commit and clients are refreshed after it; on failure nothing
    /// is committed and the duplicate message is passed back.
    /// </summary>
    public async Task<AddSubsectorResultContract> AddSubsector(AddSubsectorContract contract, DateTime? dateModified = null)
    {
        using var scope = dataContextProvider.CreateTransactionScope();
        var result = await AddSubItem(contract, OrganogramStructureChangeModeEnum.MergeAsSubsector, dateModified);

        if (result.Success)
        {
            await organogramSynchronizationSubservice.PublishSubsectorOrganogramAreaEvent(
                contract,
                result.OrganogramItemSourceId,
                result.MissionId,
                result.ModificationDate,
                result.SiteId
            );
            await scope.CommitAsync();

            await CreateRefreshNotification(result.MissionId);
        }

        return new AddSubsectorResultContract
        {
            Success = result.Success,
            StructureChangeMessageData = result.StructureChangeMessageData,
            Message = result.Message
        };
    }

    /// <summary>
    /// Adds a top Command area for a mission. When the contract carries an id that already exists,
    /// the call returns success without changing anything, so retries with the same id have no
    /// effect.
    /// </summary>
    public async Task<AddOperationResultContract> AddLeaderSector(AddLeaderSectorOrganogramAreaContract addLeaderSectorOrganogramAreaContract)
    {
        if (addLeaderSectorOrganogramAreaContract.Id is Guid id)
        {
            if (organogramAreasRepository.Any(o => o.Id == addLeaderSectorOrganogramAreaContract.Id.Value))
            {
                return new AddOperationResultContract(addLeaderSectorOrganogramAreaContract.Id, success: true);
            }
        }
        using var transactionScope = dataContextProvider.CreateTransactionScope();


        // The top-level Sector areas are read before the new Command area is inserted, so the new
        // area is not among them.
        List<TEntity> locations = await organogramAreasRepository.GetMany(
                    a => a.MissionId == addLeaderSectorOrganogramAreaContract.MissionId
                         && a.Type == OrganogramAreaTypeEnum.Sector
                         && a.ParentAreaId == null)
                .ToListAsync();
        // Only one existing Command area per mission is expected. It is demoted to Sector, and
        // the top-level Sector areas found before the insert are attached beneath it.
        TEntity? leaderSector = await organogramAreasRepository.GetFirstOrDefaultAsync(
                    a => a.MissionId == addLeaderSectorOrganogramAreaContract.MissionId
                         && a.Type == OrganogramAreaTypeEnum.Command
                         );
        // A contract without an id gives Guid.Empty here, and the id written back to the contract
        // after the commit is read from this instance.
        OrganogramArea positionForLeaderSector = new OrganogramArea()
        {
            MissionId = addLeaderSectorOrganogramAreaContract.MissionId,
            Type = OrganogramAreaTypeEnum.Command,
            Id = addLeaderSectorOrganogramAreaContract.Id.GetValueOrDefault()
        };

        // The new area carries only the mission, the Command type and the id; the other fields
        // keep their defaults.
        await organogramAreasRepository.AddAsync((TEntity)positionForLeaderSector);
        // A mission with no existing Command area has nothing to demote, so its top-level Sector
        // areas stay where they are.
        if (leaderSector != null)
        {
            leaderSector.Type = OrganogramAreaTypeEnum.Sector;

            await organogramAreasRepository.UpdateAsync(leaderSector);
            foreach (TEntity location in locations)
            {
                location.ParentAreaId = leaderSector.Id;
            }
        }

        // Runs whether or not a Command area existed; without one, the Sector areas are written
        // with their parents unchanged.
        await organogramAreasRepository.UpdateRangeAsync(locations);

        transactionScope.Commit();

        // Now the ID is set by Has no ID as parameter
        addLeaderSectorOrganogramAreaContract.Id = positionForLeaderSector.Id;

        await CreateRefreshNotification(addLeaderSectorOrganogramAreaContract.MissionId);

        // The event is published after the commit, stamped with the current UTC time rather than a
        // passed-in date.
        await organogramSynchronizationSubservice.PublishAddLeaderSectorOrganogramAreaEvent(
            addLeaderSectorOrganogramAreaContract,
            addLeaderSectorOrganogramAreaContract.MissionId,
            positionForLeaderSector.Id,
            DateTime.UtcNow,
            newLeaderSiteId: positionForLeaderSector.SiteId
        );

        return new AddOperationResultContract(positionForLeaderSector.Id, success: true);
    }

    /// <summary>
    /// Same flow as AddSubsector, but merges in MergeAsSubstaging mode and publishes the substaging
    /// event before the commit.
    /// </summary>
    public async Task<AddSubsectorResultContract> AddSubstaging(AddSubstagingContract contract, DateTime? dateModified = null)
    {
        using var scope = dataContextProvider.CreateTransactionScope();
        var result = await AddSubItem(contract, OrganogramStructureChangeModeEnum.MergeAsSubstaging, dateModified);

        if (result.Success)
        {
            await organogramSynchronizationSubservice.PublishSubstagingOrganogramAreaEvent(
                contract,
                result.OrganogramItemSourceId,
                result.MissionId,
                result.ModificationDate,
                result.SiteId
            );
            await scope.CommitAsync();

            await CreateRefreshNotification(result.MissionId);
        }

        return new AddSubsectorResultContract
        {
            Success = result.Success,
            StructureChangeMessageData = result.StructureChangeMessageData,
            Message = result.Message
        };
    }

    /// <summary>
    /// Delegates to the structure change subservice; no data is changed here.
    /// </summary>
    public Task SendStructureChangeMessage(SendStructureChangeMessageContract contract)
    {
        return structureChangeSubservice.SendStructureChangeMessage(contract);
    }

    /// <summary>
    /// Combines WasLocationChanged with comparisons of the symbol id and the symbol label; any one
    /// difference makes it true.
    /// </summary>
    protected bool IsOrganogramLocationOrSymbolChanged(OrganogramArea organogramEntity, AddEditOrganogramItemContract addEditOrganogramStandardItemContract)
    {
        return WasLocationChanged(organogramEntity, addEditOrganogramStandardItemContract)
                             || organogramEntity.SymbolId != addEditOrganogramStandardItemContract.SymbolId
                             || organogramEntity.SymbolLabel != addEditOrganogramStandardItemContract.SymbolLabel;
    }

    /// <summary>
    /// An area counts as a duplicate when it is not deleted, is not the area itself, has the same
    /// parent and mission, and matches either the name or the abbreviation. Example: a sibling with
    /// the same abbreviation but a different name is still a duplicate. A null parentId compares
    /// against the top-level areas.
    /// </summary>
    public async Task<bool> IsNameOrAbbreviationDuplicated(Guid id, Guid? parentId, Guid missionId, string name, string abbreviation)
    {
        var isDuplicate = await organogramAreasRepository.GetAll().AnyAsync(q =>
                                                                                q.Id != id &&
                                                                                q.ParentAreaId == parentId &&
                                                                                q.MissionId == missionId &&
                                                                                (q.Name == name || q.Abbreviation == abbreviation) &&
                                                                                q.DeleteDate == null);
        return isDuplicate;
    }

    /// <summary>
    /// Sends the new position and symbol to the marker subservice with a rotation of 0; the label
    /// comes from the entity and the symbol id from the contract.
    /// </summary>
    protected async Task NotifyAboutOrganogramPositionUpdate(OrganogramArea organogramEntity, AddEditOrganogramItemContract addEditOrganogramItemContract)
    {
        await organogramAreaMarkerSubservice.UpdateMarkerAsync(new UpdateOrganogramAreaMarkerDto()
        {
            Id = organogramEntity.Id,
            MapAddress = addEditOrganogramItemContract.MapAddress,
            MapLatitude = addEditOrganogramItemContract.MapLatitude,
            MapLongitude = addEditOrganogramItemContract.MapLongitude,
            MarkerRotationAngle = 0,
            SymbolLabel = organogramEntity.SymbolLabel,
            SymbolId = addEditOrganogramItemContract.SymbolId
        }, null, true);
    }

    /// <summary>
    /// GeoLocation takes longitude before latitude, and the comparison itself is done by the area's
    /// IsPositionDifferent.
    /// </summary>
    protected static bool WasLocationChanged(OrganogramArea organogramArea, AddEditOrganogramItemContract addEditContract)
    {
        var location = new GeoLocation(addEditContract.MapLongitude, addEditContract.MapLatitude, addEditContract.MapAddress);
        return organogramArea.IsPositionDifferent(location);
    }

    public async Task<OrganogramArea> CheckDepartmentUsage(GetOrganogramDepartmentUsageContract contract)
    {
        var userSession = await userSessionManager.GetCurrentUserSession();
        // Finds another area in the user's current mission that already uses the department.
        // Sector areas are ignored, and null is returned when none exists.
        var entity = (OrganogramArea)await organogramAreasRepository.GetMany(s => s.DepartmentStationId == contract.DepartmentId && s.Id != contract.OrganogramAreaId && s.MissionId == userSession.CurrentMissionId && s.Type != OrganogramAreaTypeEnum.Sector).FirstOrDefaultAsync();
        return entity;
    }

    public async Task ClearDepartmentUsage(Guid? departmentId, Guid missionId)
    {
        await organogramDepartmentService.ClearDepartmentUsage(departmentId, missionId);
    }

    /// <summary>
    /// Tells connected clients that the mission's organogram changed; a null missionId falls back
    /// to the session's current mission, and to Guid.Empty when the session has none.
    /// </summary>
    protected async Task CreateRefreshNotification(Guid? missionId = null)
    {
        var userSession = await userSessionManager.GetCurrentUserSession();
        await missionOrganogramClientNotifier.OrganogramChanged(new MissionOrganogramChangedEvent { ActionType = ActionTypeEnum.Update, MissionId = missionId ?? userSession.CurrentMissionId.GetValueOrDefault() });
    }

    /// <summary>
    /// Lists leader names for the form. Without a current mission, only users of the session's
    /// department are listed. With one, the departments are the mission's main department, those of
    /// share configurations with full access or a specific area, and the session's department;
    /// users of type SKGBOFuehrungKomponenten are listed whatever their department.
    /// </summary>
    protected async Task<List<GetOrganogramFormLeaderContract>> GetOrganogramFormLeaders()
    {
        UserSessionContract? bizUserSession = await userSessionManager.GetCurrentUserSession();

        if (bizUserSession.CurrentMissionId is null)
        {
            return await GetLeadersForDepartment(bizUserSession.DepartmentStationId);
        }

        // A set, so a department reached through more than one source is matched only once.
        HashSet<Guid> departmentIds = new HashSet<Guid>();

        // Lookup - department where mission is lead from
        Guid? mainDepartment = await missionRepository.GetAll()
                                 .Where(x => x.Id == bizUserSession.CurrentMissionId!.Value)
                                 .Select(x => x.MainDepartmentStationId)
                                 .FirstOrDefaultAsync();

        // Extension department (can be any amount of departments)
        if (mainDepartment.HasValue) departmentIds.Add(mainDepartment.Value);

        List<Guid> extendedDepartments = await missionShareConfigurationRepository.GetAll()
            .Where(x => x.MissionId == bizUserSession.CurrentMissionId!.Value
            && x.DepartmentStationId.HasValue
            && (x.HasFullAccess || x.OrganogramAreaId.HasValue))
            .Select(x => x.DepartmentStationId.Value).ToListAsync();
        foreach (var extDepartment in extendedDepartments) departmentIds.Add(extDepartment);

        if (bizUserSession.DepartmentStationId.HasValue) departmentIds.Add(bizUserSession.DepartmentStationId.Value);

        // Only DisponentGboLeitung and SKGBOFuehrungKomponenten users whose accounts are active
        // are listed; sorting by name happens in memory after the query.
        var leaders = await usersRepository.GetAll().Where(user =>
                        (user.TypeOfUser == TypeOfUserEnum.DisponentGboLeitung || user.TypeOfUser == TypeOfUserEnum.SKGBOFuehrungKomponenten) &&
                        !user.AccountDeactivated &&
                        (user.UserDepartmentStations.Any(uds => departmentIds.Contains(uds.DepartmentStationId))
                         || user.TypeOfUser == TypeOfUserEnum.SKGBOFuehrungKomponenten))
                    .Select(user => new GetOrganogramFormLeaderContract() { Text = user.Name })
                    .ToListAsync();

        return leaders.OrderBy(x => x.Text).ToList();
    }

    /// <summary>
    /// Same user filter as above but limited to one department, and SKGBOFuehrungKomponenten users
    /// must also belong to it here.
    /// </summary>
    private async Task<List<GetOrganogramFormLeaderContract>> GetLeadersForDepartment(Guid? departmentId)
    {
        var leaders = await usersRepository.GetAll().Where(user => (user.TypeOfUser == TypeOfUserEnum.DisponentGboLeitung || user.TypeOfUser == TypeOfUserEnum.SKGBOFuehrungKomponenten) && !user.AccountDeactivated && user.UserDepartmentStations.Any(uds => uds.DepartmentStationId == departmentId))
            .Select(user => new GetOrganogramFormLeaderContract() { Text = user.Name }).ToListAsync();
        return leaders.OrderBy(x => x.Text).ToList();
    }

    /// <summary>
    /// Returns every area of the mission that is not deleted, each mapped to a standard item DTO.
    /// </summary>
    public async Task<List<GetOrganogramStandardItemDto>> GetAllForMission(Guid missionId)
    {
        return await organogramAreasRepository
            .GetAll()
            .Include(o => o.Childrens)
            .Where(o => o.MissionId == missionId && o.DeleteDate == null)
            .Select(o => new GetOrganogramStandardItemDto(o))
            .ToListAsync();
    }

    /// <summary>
    /// Compares a snapshot taken before the edit with one built from the changed entity and
    /// publishes the new one only when CompareTo reports a difference. A structure change
    /// notification is published as well when the parent differs and the entity has a mission.
    /// </summary>
    protected async Task SendNotificationGrpc(OrganogramAreaDataChangeNotification notificationBeforeChange, OrganogramArea entity)
    {
        var missionExternalId = missionRepository.GetMissionExternalId(entity.MissionId);
        var organogramAreaNotification = new OrganogramAreaDataChangeNotification(entity, missionExternalId);

        if ((organogramAreaNotification).CompareTo(notificationBeforeChange) != 0)
        {
            await mediator.Publish(organogramAreaNotification);
        }

        if (entity.MissionId != null && notificationBeforeChange.ParentAreaId != entity.ParentId)
        {
            await mediator.Publish(new OrganogramStructureChangeNotification(entity.MissionId.Value, missionExternalId));
        }
    }

    /// <summary>
    /// Adds one entry for each non-blank channel field of each area, in the order radio channel,
    /// sector leading channel, staging leading channel. An area with all three set gives three
    /// entries, and an area with none gives no entry.
    /// </summary>
    protected List<GetOrganogramAreaRadioChannelContract> ListRadioChannelsOfOgranogramAreas(List<OrganogramArea> areas)
    {
        List<GetOrganogramAreaRadioChannelContract> radioChannels = new List<GetOrganogramAreaRadioChannelContract>();
        foreach (var area in areas)
        {
            if (!string.IsNullOrWhiteSpace(area.RadioChannel))
            {
                radioChannels.Add(new GetOrganogramAreaRadioChannelContract() { Name = area.RadioChannel, OrganogramAreaId = area.Id, OrganogramAreaName = area.Name });
            }

            if (!string.IsNullOrWhiteSpace(area.SectorLeadingChannel))
            {
                radioChannels.Add(new GetOrganogramAreaRadioChannelContract() { Name = area.SectorLeadingChannel, OrganogramAreaId = area.Id, OrganogramAreaName = area.Name });
            }

            if (!string.IsNullOrWhiteSpace(area.StagingLeadingChannel))
            {
                radioChannels.Add(new GetOrganogramAreaRadioChannelContract() { Name = area.StagingLeadingChannel, OrganogramAreaId = area.Id, OrganogramAreaName = area.Name });
            }
        }

        return radioChannels;
    }
}
