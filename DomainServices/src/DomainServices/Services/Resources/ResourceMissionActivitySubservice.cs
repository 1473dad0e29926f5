/*
 * Keeps the timing fields of a MissionResource in step with its working status and supports
 * resetting them. UpdateResourceMissionActivity maps a working-status transition onto break and
 * mission timing: it stamps the break start, adds break time in ticks, and stamps the mission
 * start or works out the mission duration. It then saves the entity and hands the same transition
 * to the notification subservice. ResetMissionTime clears every timing field and restarts the
 * clock only for a resource on a mission. It then saves, publishes a synchronization event,
 * refreshes or removes pending activity notifications and returns the recalculated health-status
 * icon. The private helpers change the entity only in memory, so they take effect only through the
 * public methods' UpdateAsync calls.
 */
using Common;
using Common.Enums.EntityEnums;
using static Common.Roles.RoleRights;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Resources;

public class ResourceMissionActivitySubservice : IResourceMissionActivitySubservice
{
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IResourceMissionNotificationSubservice resourceMissionNotificationSubservice;
    private readonly IMissionResourceActivityCalculator missionResourceActivityCalculator;
    private readonly IResourcePermissionService resourcePermissionService;
    private readonly IResourceSynchronizationSubservice resourceSynchronizationSubservice;

    public ResourceMissionActivitySubservice(IRepository<MissionResource> missionResourceRepository,
        IResourceMissionNotificationSubservice resourceMissionNotificationSubservice,
        IMissionResourceActivityCalculator missionResourceActivityCalculator,
        IResourcePermissionService resourcePermissionService,
        IResourceSynchronizationSubservice resourceSynchronizationSubservice)
    {
        this.missionResourceRepository = missionResourceRepository;
        this.resourceMissionNotificationSubservice = resourceMissionNotificationSubservice;
        this.missionResourceActivityCalculator = missionResourceActivityCalculator;
        this.resourcePermissionService = resourcePermissionService;
        this.resourceSynchronizationSubservice = resourceSynchronizationSubservice;
    }

    /// <summary>
    /// Stamps the break start with the current UTC time; a second call before EndBreak replaces the
    /// stamp.
    /// </summary>
    private async Task StartBreak(MissionResource missionResource)
    {
        missionResource.MissionActivityBreakStart = DateTime.UtcNow;
    }

    /// <summary>
    /// Adds the open break to the total and closes it; does nothing when no break start is
    /// recorded.
    /// </summary>
    private async Task EndBreak(MissionResource missionResource)
    {
        if (missionResource.MissionActivityBreakStart != null)
        {
            // A null total means no break has been counted since the mission started or was reset.
            // Adding to a null nullable long would give null, so the first break sets the value
            // instead of adding to it.
            if (missionResource.MissionActivityBreakDuration is null)
                CalculateFirstBreak(missionResource);
            else
                CalculateBreak(missionResource);

            // Clearing the start marks the break as closed, so a later EndBreak cannot count the
            // same interval twice.
            missionResource.MissionActivityBreakStart = null;
        }
    }

    /// <summary>
    /// Adds the ticks elapsed since the break start to the stored total. For example, 10 minutes
    /// stored plus a 5-minute break gives 9,000,000,000 ticks (15 minutes at 600,000,000 ticks per
    /// minute).
    /// </summary>
    private static void CalculateBreak(MissionResource missionResource)
    {
        missionResource.MissionActivityBreakDuration = missionResource.MissionActivityBreakDuration +
                                                       (DateTime.UtcNow.Subtract(
                                                               missionResource.MissionActivityBreakStart!.Value)
                                                           .Ticks);
    }

    /// <summary>
    /// Ticks are 100-nanosecond units, so a 2-minute first break stores 1,200,000,000.
    /// </summary>
    private static void CalculateFirstBreak(MissionResource missionResource)
    {
        missionResource.MissionActivityBreakDuration = (DateTime.UtcNow.Subtract(
            missionResource.MissionActivityBreakStart!.Value).Ticks);
    }

    /// <summary>
    /// Starts a fresh mission clock and drops all earlier durations. The one exception is resuming
    /// from Break with a start date already set: the original start is kept, and the break time
    /// stays in the break total.
    /// </summary>
    private async Task StartMission(MissionResource missionResource, ResourceWorkingStatusEnum? previousWorkingStatus)
    {
        if (missionResource.MissionActivityStartDate is null ||
            previousWorkingStatus != ResourceWorkingStatusEnum.Break)
        {
            missionResource.MissionActivityStartDate = DateTime.UtcNow;
            missionResource.MissionActivityDuration = null;
            missionResource.MissionActivityBreakStart = null;
            missionResource.MissionActivityBreakDuration = null;
        }
    }

    /// <summary>
    /// Stores the ticks elapsed since the mission start, or zero when no start date was recorded.
    /// </summary>
    private async Task EndMission(MissionResource missionResource)
    {
        if (missionResource.MissionActivityStartDate is null)
            missionResource.MissionActivityDuration = new TimeSpan(0).Ticks;
        else
            missionResource.MissionActivityDuration =
                DateTime.UtcNow.Subtract(missionResource.MissionActivityStartDate.GetValueOrDefault()).Ticks;
    }

    /// <summary>
    /// Resets the activity timing of one mission resource. dateModified, or now when omitted, is
    /// used for both DateModified and the published event. ignorePermissions skips the Write rights
    /// check on the resource's service type.
    /// </summary>
    public async Task<ResetMissionTimeResourceContract> ResetMissionTime(Guid missionResourceId,
        DateTime? dateModified = null, bool ignorePermissions = false)
    {
        // Resource is loaded with the entity because its ServiceType drives the permission check
        // below.
        var missionResource = await missionResourceRepository.GetSingleAsync(a => a.Id == missionResourceId, new[] { "Mission", "Resource" });

        if (!ignorePermissions)
        {
            await resourcePermissionService.CheckPermissions(missionResource.Resource.ServiceType,
                EResourceManagementRights.Write);
        }

        var modified = dateModified ?? DateTime.UtcNow;

        // Clearing every duration means the next status change starts counting from zero.
        missionResource.MissionActivityDuration = null;
        missionResource.MissionActivityBreakStart = null;
        missionResource.MissionActivityBreakDuration = null;

        // Only a resource currently in Mission status gets a new start time; any other status is
        // left unstarted.
        if (missionResource.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission)
        {
            missionResource.MissionActivityStartDate = DateTime.UtcNow;
        }
        else
        {
            missionResource.MissionActivityStartDate = null;
        }

        missionResource.DateModified = modified;

        // The entity is saved before the event and notifications go out, so they follow the reset
        // state.
        await missionResourceRepository.UpdateAsync(missionResource);

        await resourceSynchronizationSubservice.PublishResetMissionTimeEvent(missionResourceId, missionResource.MissionId,
            missionResource.SiteId, modified);

        await SendNotificationAfterResetMissionTime(missionResource);

        // Health is calculated from the reset entity; a null result gives an empty icon string.
        var newHealthStatus =
            missionResourceActivityCalculator.CalculateResourceHealthStatus(
                new DomainServices.Dto.Mission.Resources.MissionResourceActivityDto(missionResource));

        // RefreshAll tells clients to reload this mission resource instead of applying a single
        // change.
        await resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(
            new MissionResourceChangedNotificationContract
            {
                ActionType = ActionTypeEnum.RefreshAll,
                MissionId = missionResource.MissionId,
                MissionResourceId = missionResource.Id
            });

        return new ResetMissionTimeResourceContract
        {
            MissionResourceId = missionResource.Id,
            HealthStatusIcon = newHealthStatus != null ? EnumHelper.GetClassImage(newHealthStatus) : string.Empty,
            ResourceMissionStatus = missionResource.ResourceMissionStatusEnum
        };
    }

    /// <summary>
    /// Applies one working-status transition to the given entity, saves it and regenerates activity
    /// notifications. Only contract is null-checked; the timing fields change only when the
    /// previous and current working statuses differ.
    /// </summary>
    public async Task UpdateResourceMissionActivity(CheckResourceMissionActivityContract contract, MissionResource missionResource)
    {
        ArgumentNullException.ThrowIfNull(contract);
        var workingStatusChanged = contract.PreviousWorkingStatus != contract.CurrentWorkingStatus;
        if (workingStatusChanged)
        {
            // Both Break and Defect count as a break for timing.
            var isCurrentStatusBreak = contract.CurrentWorkingStatus is ResourceWorkingStatusEnum.Break or
                ResourceWorkingStatusEnum.Break or ResourceWorkingStatusEnum.Defect;
            var isPreviousStatusBreak = contract.PreviousWorkingStatus is ResourceWorkingStatusEnum.Break or
                ResourceWorkingStatusEnum.Break or ResourceWorkingStatusEnum.Defect;

            // Break timing changes only when crossing between the break group and other statuses.
            // Break to Defect, for instance, neither starts nor ends a break.
            switch (isCurrentStatusBreak)
            {
                case true when isPreviousStatusBreak == false:
                    await StartBreak(missionResource);
                    break;
                case false when isPreviousStatusBreak:
                    await EndBreak(missionResource);
                    break;
            }

            // Entering OnMarch starts or resumes the mission clock. Leaving OnMarch for a
            // non-break status records the mission duration, while leaving it for a break keeps
            // the clock running. For example, OnMarch to Break only starts a break. Break to
            // OnMarch ends the break, and StartMission then keeps the original start date.
            if (contract.CurrentWorkingStatus == ResourceWorkingStatusEnum.OnMarch)
            {
                await StartMission(missionResource, contract.PreviousWorkingStatus);
            }
            else if (contract.PreviousWorkingStatus == ResourceWorkingStatusEnum.OnMarch &&
                     isCurrentStatusBreak == false)
            {
                await EndMission(missionResource);
            }
        }

        // Both status pairs are passed on unchanged, so the notification subservice makes its own
        // decision about which transition took place.
        var generateResourceMissionActivityNotificationContract = new CreateResourceMissionNotificationContract
        {
            MissionId = contract.MissionId,
            CurrentMissionStatus = contract.CurrentMissionStatus,
            CurrentWorkingStatus = contract.CurrentWorkingStatus,
            MissionResourceId = contract.MissionResourceId,
            PreviousMissionStatus = contract.PreviousMissionStatus,
            PreviousWorkingStatus = contract.PreviousWorkingStatus,
        };

        // Saved before notifications are generated, because generation reloads the resource by id
        // and computes deadlines from its timing fields.
        await missionResourceRepository.UpdateAsync(missionResource);

        await resourceMissionNotificationSubservice.GenerateResourceMissionActivityNotification(
            generateResourceMissionActivityNotificationContract);
    }

    /// <summary>
    /// After a reset, a resource in Mission status that is OnMarch gets fresh activity requests,
    /// and one with any other working status is left as is. A resource in any other mission status
    /// has its pending requests removed.
    /// </summary>
    private async Task SendNotificationAfterResetMissionTime(MissionResource missionResource)
    {
        if (missionResource.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission)
        {
            switch (missionResource.ResourceWorkingStatusEnum)
            {
                case ResourceWorkingStatusEnum.OnMarch:
                {
                    // Null previous statuses make the working status count as changed into
                    // OnMarch. This sends generation down its fatigue branch, which removes old
                    // requests and schedules new ones from the reset start date.
                    var generateResourceMissionActivityNotificationContract = new CreateResourceMissionNotificationContract
                    {
                        MissionId = missionResource.MissionId,
                        CurrentMissionStatus = missionResource.ResourceMissionStatusEnum,
                        CurrentWorkingStatus = missionResource.ResourceWorkingStatusEnum,
                        MissionResourceId = missionResource.Id,
                        PreviousMissionStatus = null,
                        PreviousWorkingStatus = null,
                    };

                    await resourceMissionNotificationSubservice.GenerateResourceMissionActivityNotification(
                        generateResourceMissionActivityNotificationContract);
                    break;
                }
            }
        }
        else
        {
            await resourceMissionNotificationSubservice.RemoveResourceMissionActivityNotification(missionResource.Id);
        }
    }
}
