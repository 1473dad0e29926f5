/*
 * Turns mission resource status changes into client change events and keeps a container of
 * scheduled health-status requests keyed by mission resource id.
 * GenerateResourceMissionActivityNotification decides for each transition whether to drop the
 * pending requests, schedule fatigue steps while on a mission, or schedule regeneration steps
 * after going from OnMarch to Sleeping. Each step's time is a deadline from the activity
 * calculator plus a threshold in minutes, and each request carries the site id of the current user
 * session. The container holds the requests, and its TryAdd and TryRemove results are passed back
 * as booleans.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Container.MissionResource;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Resources.Access;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Resources;

public class ResourceMissionNotificationSubservice : IResourceMissionNotificationSubservice
{
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IMissionResourceChangeStatusRequestsContainer resourceMissionActivityContainer;
    private readonly IMissionResourceChangeClientNotifier missionResourceChangeClientNotifier;
    private readonly IMissionResourceActivityCalculator missionResourceActivityCalculator;
    private readonly IUserSessionManager userSessionManager;

    public ResourceMissionNotificationSubservice(IRepository<MissionResource> missionResourceRepository,
        IMissionResourceChangeStatusRequestsContainer resourceMissionActivityContainer,
        IMissionResourceChangeClientNotifier missionResourceChangeClientNotifier,
        IMissionResourceActivityCalculator missionResourceActivityCalculator,
        IUserSessionManager userSessionManager)
    {
        this.missionResourceRepository = missionResourceRepository;
        this.resourceMissionActivityContainer = resourceMissionActivityContainer;
        this.missionResourceChangeClientNotifier = missionResourceChangeClientNotifier;
        this.missionResourceActivityCalculator = missionResourceActivityCalculator;
        this.userSessionManager = userSessionManager;
    }

    /// <summary>
    /// Forwards the contract's fields to the client notifier as a single event; a null contract
    /// throws ArgumentNullException.
    /// </summary>
    public async Task SendMissionResourceChangedNotification(MissionResourceChangedNotificationContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        await missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
        {
            ActionType = contract.ActionType,
            MissionResourceId = contract.MissionResourceId,
            MissionId = contract.MissionId,
            DepartmentStationId = contract.DepartmentStationId,
            ResourceMissionStatus = contract.ResourceMissionStatus
        });
    }

    /// <summary>
    /// Chooses the client event from what changed. A mission status change sends Delete for both
    /// the old and new status. Staff or equipment count changes alone send Delete for the current
    /// status. Anything else sends a RefreshAll without a status.
    /// </summary>
    public async Task SendMissionResourceChangedNotificationAfterUpdate(
        MissionResourceChangedNotificationAfterUpdateContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        var missionStatusChanged = contract.PreviousMissionStatus != contract.CurrentMissionStatus;
        var staffChanged = contract.CurrentActualStaffCount != contract.PreviousActualStaffCount ||
                           contract.CurrentActualScbaCount != contract.PreviousActualScbaCount ||
                           contract.CurrentActualResourceLeaderCount != contract.PreviousActualResourceLeaderCount ||
                           contract.CurrentActualGroupLeaderCount != contract.PreviousActualGroupLeaderCount;

        if (missionStatusChanged)
        {
            // For example, Mission to Finished produces two Delete events, one for each status
            // list the row belongs to.
            foreach (var missionStatus in new[] { contract.PreviousMissionStatus, contract.CurrentMissionStatus })
            {
                await missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
                {
                    ActionType = ActionTypeEnum.Delete,
                    MissionId = contract.MissionId,
                    DepartmentStationId = contract.DepartmentStationId,
                    ResourceMissionStatus = missionStatus,
                    MissionResourceId = contract.MissionResourceId
                });
            }
        }
        else if (staffChanged)
        {
            await missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
            {
                ActionType = ActionTypeEnum.Delete,
                MissionId = contract.MissionId,
                DepartmentStationId = contract.DepartmentStationId,
                ResourceMissionStatus = contract.CurrentMissionStatus,
                MissionResourceId = contract.MissionResourceId
            });
        }
        else
        {
            await missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
            {
                ActionType = ActionTypeEnum.RefreshAll,
                MissionResourceId = contract.MissionResourceId,
                DepartmentStationId = contract.DepartmentStationId,
                MissionId = contract.MissionId
            });
        }
    }

    /// <summary>
    /// Runs two separate decision chains for one transition. The first handles OnMarch, Sleeping
    /// and mission status changes; the second handles Break.
    /// </summary>
    public async Task GenerateResourceMissionActivityNotification(
        CreateResourceMissionNotificationContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        var workingStatusChanged = contract.PreviousWorkingStatus != contract.CurrentWorkingStatus;
        var missionStatusChanged = contract.PreviousMissionStatus != contract.CurrentMissionStatus;

        // Entering OnMarch replaces any pending requests with a new fatigue schedule.
        if (workingStatusChanged && contract.CurrentWorkingStatus == ResourceWorkingStatusEnum.OnMarch)
        {
            await RemoveResourceMissionActivityNotification(contract.MissionResourceId);
            await CreateResourceFatigueNotification(contract.MissionResourceId);
        }
        else if (workingStatusChanged && contract.CurrentWorkingStatus == ResourceWorkingStatusEnum.Sleeping &&
                 contract.PreviousWorkingStatus == ResourceWorkingStatusEnum.OnMarch)
        {
            // Going from OnMarch to Sleeping replaces pending requests with a regeneration
            // schedule.
            await RemoveResourceMissionActivityNotification(contract.MissionResourceId);
            await CreateResourceRegenerationNotification(contract.MissionResourceId);
        }
        else if (missionStatusChanged &&
                 contract.CurrentMissionStatus != ResourceMissionStatusEnum.Mission &&
                 contract.CurrentMissionStatus != ResourceMissionStatusEnum.Finished)
        {
            // Moving to a mission status other than Mission or Finished drops pending requests
            // without scheduling new ones.
            await RemoveResourceMissionActivityNotification(contract.MissionResourceId);
        }

        // This chain is checked even when the first one acted. Break to OnMarch on a mission, for
        // instance, reaches a fatigue branch in both chains.
        if (workingStatusChanged &&
            contract.CurrentWorkingStatus == ResourceWorkingStatusEnum.Break)
        {
            await RemoveResourceMissionActivityNotification(contract.MissionResourceId);
        }
        else if (workingStatusChanged &&
                 contract.PreviousWorkingStatus == ResourceWorkingStatusEnum.Break &&
                 contract.CurrentMissionStatus == ResourceMissionStatusEnum.Mission)
        {
            // Leaving Break while still on a mission schedules fatigue again, without removing
            // first.
            await CreateResourceFatigueNotification(contract.MissionResourceId);
        }
    }

    /// <summary>
    /// Sends a RefreshAll event for the request's mission resource and mission, and returns true
    /// once the notifier call completes.
    /// </summary>
    public async Task<bool> SendResourceMissionActivityNotification(
        MissionResourceChangeStatusRequestDto missionResourceActivityRequest)
    {
        await missionResourceChangeClientNotifier.MissionResourceChanged(new MissionResourceChangedEvent
        {
            ActionType = ActionTypeEnum.RefreshAll,
            MissionResourceId = missionResourceActivityRequest.MissionResourceId,
            MissionId = missionResourceActivityRequest.MissionId,
        });

        return true;
    }

    public Task<bool> RemoveResourceMissionActivityNotification(Guid missionResourceId)
    {
        // The container call is synchronous; its result is wrapped in a completed task.
        return Task.FromResult(resourceMissionActivityContainer.TryRemove(missionResourceId));
    }

    /// <summary>
    /// Loads the resource with Mission and Resource, builds its fatigue schedule and returns the
    /// container's TryAdd result for that id.
    /// </summary>
    private async Task<bool> CreateResourceFatigueNotification(Guid missionResourceId)
    {
        var request =
            await CreateResourceFatigueRequest(await missionResourceRepository.GetSingleAsync(
                a => a.Id == missionResourceId, new[] { "Mission", "Resource" }));
        return resourceMissionActivityContainer.TryAdd(missionResourceId, request);
    }

    private async Task<bool> CreateResourceRegenerationNotification(Guid missionResourceId)
    {
        var request = await CreateResourceRegenerationRequest(
            await missionResourceRepository.GetSingleAsync(a => a.Id == missionResourceId, new[] { "Mission", "Resource" }));
        return resourceMissionActivityContainer.TryAdd(missionResourceId, request);
    }

    /// <summary>
    /// Builds the regeneration schedule. Unlike fatigue, a missing mission start date raises a
    /// validation error carrying a translated message key rather than producing an empty list.
    /// </summary>
    private async Task<MissionResourceChangeStatusRequestListDto> CreateResourceRegenerationRequest(
        MissionResource missionResource)
    {
        if (missionResource == null)
        {
            throw new ArgumentNullException(nameof(missionResource));
        }

        if (missionResource.MissionActivityStartDate == null)
        {
            throw new ValidationErrorException(new ValidationError
            {
                MemberName = nameof(missionResource.MissionActivityStartDate),
                ClientMessage = new TranslatedClientMessage("ResourceGrid_InvalidMissionActivityStartDate")
            });
        }

        // The calculator works on this DTO built from the entity, not on the entity itself.
        var missionResourceActivity = new MissionResourceActivityDto(missionResource);
        var regenerationStatus = missionResourceActivityCalculator.CalculateRegenerationStatus(missionResourceActivity);
        var deadline = missionResourceActivityCalculator.CalculateRegenerationDeadline(missionResourceActivity);

        var requestList = new List<MissionResourceChangeStatusRequestDto>();
        // A resource already at AvailableHalf needs only the final Available step. Otherwise both
        // steps are queued: with a deadline of 10:00 and thresholds of 30 and 60, AvailableHalf is
        // due at 10:30 and Available at 11:00. Both steps are tagged Finished.
        if (regenerationStatus.ResourceHealthStatus == ResourceHealthStatusEnum.AvailableHalf)
        {
            requestList.Add(await AddActivityRequestDto(deadline.AddMinutes((double)regenerationStatus.SecondTreshold),
                missionResource, ResourceHealthStatusEnum.Available, ResourceMissionStatusEnum.Finished));
        }
        else
        {
            requestList.Add(await AddActivityRequestDto(deadline.AddMinutes((double)regenerationStatus.FirstTreshold),
                missionResource, ResourceHealthStatusEnum.AvailableHalf, ResourceMissionStatusEnum.Finished));
            requestList.Add(await AddActivityRequestDto(deadline.AddMinutes((double)regenerationStatus.SecondTreshold),
                missionResource, ResourceHealthStatusEnum.Available, ResourceMissionStatusEnum.Finished));
        }

        return new MissionResourceChangeStatusRequestListDto { RequestList = requestList };
    }

    /// <summary>
    /// Builds the fatigue schedule while on a mission. With no mission start date it returns an
    /// empty list instead of failing.
    /// </summary>
    private async Task<MissionResourceChangeStatusRequestListDto> CreateResourceFatigueRequest(
        MissionResource missionResource)
    {
        if (missionResource == null)
        {
            throw new ArgumentNullException(nameof(missionResource));
        }

        var requestList = new List<MissionResourceChangeStatusRequestDto>();
        if (missionResource.MissionActivityStartDate != null)
        {
            var missionResourceActivity = new MissionResourceActivityDto(missionResource);
            var fatigueStatus = missionResourceActivityCalculator.CalculateFatigueStatus(missionResourceActivity);
            var deadline = missionResourceActivityCalculator.CalculateFatigueDeadline(missionResourceActivity);

            // Threshold minutes are converted to double for AddMinutes. With a deadline of 12:00
            // and thresholds of 45 and 90, AvailableHalf is due at 12:45 and Unavailable at 13:30.
            requestList.Add(await AddActivityRequestDto(deadline.AddMinutes((double)fatigueStatus.FirstTreshold),
                missionResource, ResourceHealthStatusEnum.AvailableHalf, ResourceMissionStatusEnum.Mission));
            requestList.Add(await AddActivityRequestDto(deadline.AddMinutes((double)fatigueStatus.SecondTreshold),
                missionResource, ResourceHealthStatusEnum.Unavailable, ResourceMissionStatusEnum.Mission));
        }

        return new MissionResourceChangeStatusRequestListDto { RequestList = requestList };
    }

    /// <summary>
    /// Builds one scheduled request with its deadline, target health icon and mission status. The
    /// site id comes from the current user session, and reading SiteId.Value throws when the
    /// session has no site.
    /// </summary>
    private async Task<MissionResourceChangeStatusRequestDto> AddActivityRequestDto(DateTime deadline,
        MissionResource missionResource, ResourceHealthStatusEnum resourceHealthStatus,
        ResourceMissionStatusEnum resourceMissionStatus)
    {
        var userSession = await userSessionManager.GetCurrentUserSession();

        var activityRequestModel = new MissionResourceChangeStatusRequestDto(missionResource.Id,
            userSession.SiteId!.Value)
        {
            Deadline = deadline,
            MissionId = missionResource.MissionId,
            HealthStatusIcon = EnumHelper.GetClassImage(resourceHealthStatus),
            ResourceMissionStatus = resourceMissionStatus
        };

        return activityRequestModel;
    }
}
