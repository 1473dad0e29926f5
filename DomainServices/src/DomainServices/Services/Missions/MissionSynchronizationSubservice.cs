/*
 * Builds mission synchronization events and hands each one to the event emitter service, and
 * decides by synchronization role what extra work runs when missions are created or changed.
 * Publish methods often wrap the payload in a create, update or delete contract carrying a
 * timestamp. They then call one of three Prepare helpers, which set the event type, the fixed
 * Mission category, the key and the site. The TryRun and SynchronizeMultiple methods first ask the
 * current strategy whether synchronization is enabled and return early when it is not. On a master
 * they refresh the mission's synchronization settings through the management service, and on other
 * paths they publish events themselves. Every emission is awaited before the next, so events leave
 * in call order.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Missions;
using DomainServices.Dto.Synchronization.Mission;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;
using MiviZo.RestApi.Contracts.Mission;

namespace DomainServices.Services.Missions;

public class MissionSynchronizationSubservice(
    ISynchronizationEventEmitterService synchronizationEventEmitterService,
    ISynchronizationMissionManagementService synchronizationMissionManagementService,
    ISynchronizationSettingsService synchronizationSettingsService,
    ISynchronizationMasterMissionEventsGenerator synchronizationMasterMissionEventsGenerator,
    ISynchronizationStrategyService synchronizationStrategyService
) : IMissionSynchronizationSubservice
{
    /// <summary>
    /// Create events go through PrepareGlobalEvent, so they are mission events keyed by the new
    /// mission id.
    /// </summary>
    public async Task PublishCreateMissionEvent(AddSingleMissionSynchronizationContract addMissionSynchronizationContract, Guid id, Guid siteId)
    {
        var globalEvent = PrepareGlobalEvent(SynchronizationEventType.Mission_Create, addMissionSynchronizationContract, id, siteId);
        await synchronizationEventEmitterService.EmitEvent(globalEvent);
    }

    public async Task PublishDeleteMissionEvent(Guid key, Guid siteId, DateTime deleteDate)
    {
        // A delete carries only the deletion timestamp. It is built with PrepareEvent, so it is a
        // plain BaseSynchronizationEvent rather than a mission event.
        var contract = new BaseSynchronizationDeleteContract(deleteDate);
        var globalEvent = PrepareEvent(SynchronizationEventType.Mission_Delete, contract, key, siteId);
        await synchronizationEventEmitterService.EmitEvent(globalEvent);
    }

    /// <summary>
    /// This overload sends the AddEditMissionContract as the payload directly, with no timestamp
    /// wrapper, unlike the overload that takes form input and a modification date.
    /// </summary>
    public async Task PublishEditMissionEvent(AddEditMissionContract contract, Guid missionId, Guid siteId)
    {
        var globalEvent = PrepareMissionEvent(SynchronizationEventType.Mission_Edit, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(globalEvent);
    }

    /// <summary>
    /// Builds a plain event from type, Mission category, payload, key and site. It is used for
    /// delete, undelete, lock, unlock, sharing settings and the per-client disable.
    /// </summary>
    private BaseSynchronizationEvent PrepareEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
    {
        var globalEvent = new BaseSynchronizationEvent(eventType, SynchronizationEventCategory.Mission, contract, key, siteId);
        return globalEvent;
    }

    /// <summary>
    /// Builds a BaseMissionSynchronizationEvent, passing the same key twice, once before and once
    /// after the payload. It is returned as the base type, so callers can still set base members on
    /// it.
    /// </summary>
    private BaseSynchronizationEvent PrepareMissionEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
    {
        var globalEvent = new BaseMissionSynchronizationEvent(eventType, SynchronizationEventCategory.Mission, key, contract, key, siteId);
        return globalEvent;
    }

    /// <summary>
    /// Produces exactly the same event shape as PrepareMissionEvent. Create, multiple create and
    /// global-number updates use it.
    /// </summary>
    private BaseSynchronizationEvent PrepareGlobalEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
    {
        var globalEvent = new BaseMissionSynchronizationEvent(eventType, SynchronizationEventCategory.Mission, key, contract, key, siteId);
        return globalEvent;
    }

    /// <summary>
    /// Only a master copies YearId into GlobalYearId; for example, YearId 42 gives GlobalYearId 42.
    /// On any other role the mission is left unchanged. Nothing is awaited, so a completed task is
    /// returned.
    /// </summary>
    public Task AssignMissionGlobalNumber(Mission mission)
    {
        if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
        {
            mission.GlobalYearId = mission.YearId;
        }

        return Task.CompletedTask;
    }

    public async Task PublishUpdateMissionGlobalNumberEvent(UpdateMissionGlobalNumberSynchronizationContract updateMissionGlobalNumberSynchronizationContract, Guid key, Guid siteId)
    {
        var globalEvent = PrepareGlobalEvent(SynchronizationEventType.Mission_UpdateGlobalNumber, updateMissionGlobalNumberSynchronizationContract, key, siteId);
        await synchronizationEventEmitterService.EmitEvent(globalEvent);
    }

    public async Task PublishEditMissionEvent(MissionInformationFormInputContract missionInformationFormInputContract, Guid missionId, DateTime dateModified, Guid siteId)
    {
        // The form input is paired with dateModified in an update contract before becoming a
        // mission event.
        var contract = new BaseSynchronizationUpdateContract<MissionInformationFormInputContract>(missionInformationFormInputContract, dateModified);
        var missionEvent = PrepareMissionEvent(SynchronizationEventType.Mission_Edit, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    public async Task PublishApiEditMissionEvent(MissionRestApiContract editContract, Guid missionId, DateTime dateModified, Guid siteId)
    {
        // The REST API contract is sent as the payload without an update wrapper, under its own
        // Mission_API_Edit type.
        var globalEvent = PrepareMissionEvent(SynchronizationEventType.Mission_API_Edit, editContract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(globalEvent);
    }

    public async Task PublishLockMissionEvent(Guid missionId, DateTime dateModified, Guid siteId)
    {
        // Lock and unlock both carry only the mission id plus the modification time, and both are
        // plain events built with PrepareEvent.
        var missionContract = new SingleMissionOperationSynchronizationContract(missionId);
        var contract = new BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract>(missionContract, dateModified);
        var missionEvent = PrepareEvent(SynchronizationEventType.Mission_Lock, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    public async Task PublishUnLockMissionEvent(Guid missionId, DateTime dateModified, Guid siteId)
    {
        var missionContract = new SingleMissionOperationSynchronizationContract(missionId);
        var contract = new BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract>(missionContract, dateModified);
        var missionEvent = PrepareEvent(SynchronizationEventType.Mission_Unlock, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    public async Task PublishUpdateDepartmentMissionEvent(Guid missionId, DateTime dateModified, Guid siteId)
    {
        // The payload has the same shape as lock and unlock, but it is built as a mission event.
        var missionContract = new SingleMissionOperationSynchronizationContract(missionId);
        var contract = new BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract>(missionContract, dateModified);
        var missionEvent = PrepareMissionEvent(SynchronizationEventType.Mission_Department_Update, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    public async Task PublishElsTakeoverMissionEvent(MissionTakeoverContract contract, Guid siteId)
    {
        // The key is taken from contract.MissionId rather than a separate parameter, so the
        // contract must not be null.
        var missionEvent = PrepareMissionEvent(SynchronizationEventType.Mission_Els_Takeover, contract, contract.MissionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    public async Task PublishUpdateSharingSettings(MissionShareFormInputContract missionShareFormInputContract, Guid missionId, DateTime dateModified, Guid siteId)
    {
        // Sharing settings go out as a plain event, not a mission event, even though they concern
        // a single mission.
        var contract = new BaseSynchronizationUpdateContract<MissionShareFormInputContract>(missionShareFormInputContract, dateModified);
        var missionEvent = PrepareEvent(SynchronizationEventType.Mission_Update_Sharing_Settings, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }

    /// <summary>
    /// Emits already built events one by one in list order; an empty list emits nothing.
    /// </summary>
    public async Task PublishMissionEvents(List<BaseMissionSynchronizationEvent> events)
    {
        foreach (var e in events)
        {
            await synchronizationEventEmitterService.EmitEvent(e);
        }
    }

    public async Task PublishDisableMissionSynchronizationForClient(string clientName, Guid missionId, Guid siteId)
    {
        // The deletion timestamp is taken from DateTime.UtcNow at call time, not supplied by the
        // caller.
        var contract = new BaseSynchronizationDeleteContract(DateTime.UtcNow);
        var e = PrepareEvent(SynchronizationEventType.Mission_DisableSynchronizationForClient, contract, missionId, siteId);
        // The client name is set on the built event afterwards, because PrepareEvent has no
        // parameter for it.
        e.CustomClientName = clientName;
        await synchronizationEventEmitterService.EmitEvent(e);
    }

    public async Task PublishUnDeleteMissionEvent(Guid missionId, Guid siteId, DateTime? deleteDate)
    {
        // deleteDate must have a value; .Value throws InvalidOperationException when it is null.
        var contract = new BaseSynchronizationDeleteContract(deleteDate.Value);
        var globalEvent = PrepareEvent(SynchronizationEventType.Mission_UnDelete, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(globalEvent);
    }

    public async Task PublishUpdateMainDepartment(ChangeDepartmentContract changeDepartmentContract, Guid missionId, DateTime dateModified, Guid siteId)
    {
        // Wraps the department change with dateModified and sends it as a mission event.
        var contract = new BaseSynchronizationUpdateContract<ChangeDepartmentContract>(changeDepartmentContract, dateModified);
        var missionEvent = PrepareMissionEvent(SynchronizationEventType.Mission_Update_Main_Department, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }


    public async Task PublishUseOrgangramTemplate(AddOrganogramTemplateMissionContract addOrganogramTemplateMissionContract, Guid missionId, DateTime dateCreated, Guid siteId)
    {
        // Using a template counts as a creation, so the payload gets a create contract stamped
        // with dateCreated rather than an update contract.
        var contract = new BaseSynchronizationCreateContract<AddOrganogramTemplateMissionContract>(addOrganogramTemplateMissionContract, dateCreated);
        var missionEvent = PrepareMissionEvent(SynchronizationEventType.Mission_Organogram_Template_Use, contract, missionId, siteId);
        await synchronizationEventEmitterService.EmitEvent(missionEvent);
    }
    
    public async Task TryRunSynchronizationForExistingMission(Guid missionId)
    {
        // The strategy and the role are both read first, but only a master with synchronization
        // enabled refreshes the mission's settings. In every other case the call does nothing.
        var strategy = synchronizationStrategyService.GetSynchronizationStrategy();
        var isSynchronizationEnabled = await strategy.IsSynchronizationEnabled();
        var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
        if (isSynchronizationEnabled)
        {
            if (synchronizationRole == SynchronizationRoleEnum.Master)
            {
                await synchronizationMissionManagementService.RefreshMissionSynchronizationSettings(missionId);
            }
        }
    }

    /// <summary>
    /// Runs additional mission synchronization if possible when a new mission is created. 
    /// </summary>
    public async Task TryRunSynchronizationForNewMission(AddEditMissionDto addEditMissionDto, MissionInfoDto missionData)
    {
        var strategy = synchronizationStrategyService.GetSynchronizationStrategy();
        var isSynchronizationEnabled = await strategy.IsSynchronizationEnabled();
        if (!isSynchronizationEnabled)
        {
            return;
        }

        // Stamps the DTO with the new mission's id and creation date before it goes into the
        // create contract, so the emitted payload carries them.
        addEditMissionDto.SetMissionCreateSynchronizationEventData(missionData.Id, missionData.DateCreated);
        var missionCreateSynchronizationContract = new AddSingleMissionSynchronizationContract
        {
            DispatchArea = new BaseSynchronizationDependentItemCreateContract(missionData.DispatchAreaId, missionData.DispatchAreaDateCreated),
            CommandArea = new BaseSynchronizationDependentItemCreateContract(missionData.CommandAreaId, missionData.CommandAreaDateCreated),
            MissionDto = addEditMissionDto,
            UserCreatorId = missionData.CreatorUserId
        };
        // A map is attached only when both its id and its creation date are known. The basemap id
        // is checked only inside this branch, so a basemap is never sent without a map.
        if (missionData.CreatedMapId != null && missionData.CreatedMapDateCreated != null)
        {
            missionCreateSynchronizationContract.Map = new BaseSynchronizationDependentItemCreateContract(missionData.CreatedMapId.Value, missionData.CreatedMapDateCreated.Value);
            if (missionData.CreatedBasemapId != null)
            {
                missionCreateSynchronizationContract.BasemapId = missionData.CreatedBasemapId.Value;
            }
        }

        // A master refreshes settings and emits no create event, so the contract built above is
        // used only on the other branch. Any non-master role publishes the create event.
        if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
        {
            await synchronizationMissionManagementService.RefreshMissionSynchronizationSettings(missionData.Id);
        }
        else
        {
// Mission creation is done on master. It means there are no missions for refreshing missions settings on child server
            await PublishCreateMissionEvent(missionCreateSynchronizationContract, missionData.Id, missionData.SiteId);
        }

        // Published on any role whenever GlobalYearId is set, and always after the refresh or
        // create step above.
        if (missionData.GlobalYearId != null)
        {
            var updateMissionGlobalNumberSynchronizationContract = new UpdateMissionGlobalNumberSynchronizationContract()
            {
                UpdatedGlobalNumber = missionData.GlobalYearId.Value
            };
            await PublishUpdateMissionGlobalNumberEvent(updateMissionGlobalNumberSynchronizationContract, missionData.Id, missionData.SiteId);
        }
    }

    /// <summary>
    /// Runs additional mission synchronization if possible when a new mission is created. 
    /// </summary>
    public async Task TryRunSynchronizationForNewMission(Guid missionId, bool regenerateEvents = false)
    {
        // Returns early when the strategy reports synchronization disabled, before the role is
        // read.
        var strategy = synchronizationStrategyService.GetSynchronizationStrategy();
        var isSynchronizationEnabled = await strategy.IsSynchronizationEnabled();
        if (!isSynchronizationEnabled)
        {
            return;
        }

        // The role is read twice, so a master only refreshes and a client only reaches the block
        // below. A NoSynchronization role does nothing here.
        if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
        {
            await synchronizationMissionManagementService.RefreshMissionSynchronizationSettings(missionId);
        }
        if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Client)
        {
            // Only a client with regenerateEvents set regenerates this mission's events, passing
            // null as the second argument, and emits each in order. With the default false, a
            // client does nothing.
            if (regenerateEvents)
            {
                var events = await synchronizationMasterMissionEventsGenerator.GenerateEvents(missionId, null);
                foreach (var e in events)
                {
                    await synchronizationEventEmitterService.EmitEvent(e);
                }
            }
        }
    }

    /// <summary>
    /// Delegates to the emitter service; what is suspended, and for how long, is decided there.
    /// </summary>
    public IDisposable BeginSynchronizationSuspendedEventEmittingScope()
    {
        return synchronizationEventEmitterService.BeginSynchronizationSuspendedEventEmittingScope();
    }

    public async Task SynchronizeMultipleMissionIfPossible(AddEditMultipleMissionContract addEditMultipleMissionContract, MissionInfoDto missionData)
    {
        // Unlike the single-mission path, the multiple create event is published on every role
        // once synchronization is enabled, and a master also refreshes settings first.
        var strategy = synchronizationStrategyService.GetSynchronizationStrategy();
        var isSynchronizationEnabled = await strategy.IsSynchronizationEnabled();
        if (!isSynchronizationEnabled)
        {
            return;
        }

        // The whole MissionInfoDto and the caller's contract are sent together with the dependent
        // areas.
        var missionCreateSynchronizationContract = new AddMultipleMissionSynchronizationContract
        {
            MissionInfo = missionData,
            Contract = addEditMultipleMissionContract,
            DispatchArea = new BaseSynchronizationDependentItemCreateContract(missionData.DispatchAreaId, missionData.DispatchAreaDateCreated),
            CommandArea = new BaseSynchronizationDependentItemCreateContract(missionData.CommandAreaId, missionData.CommandAreaDateCreated),
            UserCreatorId = missionData.CreatorUserId
        };

        // Follows the same map rule as the single-mission path: both id and creation date are
        // needed, and the basemap is only considered alongside a map.
        if (missionData.CreatedMapId != null && missionData.CreatedMapDateCreated != null)
        {
            missionCreateSynchronizationContract.Map = new BaseSynchronizationDependentItemCreateContract(missionData.CreatedMapId.Value, missionData.CreatedMapDateCreated.Value);
            if (missionData.CreatedBasemapId != null)
            {
                missionCreateSynchronizationContract.BasemapId = missionData.CreatedBasemapId.Value;
            }
        }

        if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
        {
            await synchronizationMissionManagementService.RefreshMissionSynchronizationSettings(missionData.Id);
        }

// Mission creation is done on master. It means there are no missions for refreshing missions settings on child server
        await PublishCreateMultipleMissionEvent(missionCreateSynchronizationContract, missionData.Id, missionData.SiteId);

        if (missionData.GlobalYearId != null)
        {
            var updateMissionGlobalNumberSynchronizationContract = new UpdateMissionGlobalNumberSynchronizationContract()
            {
                UpdatedGlobalNumber = missionData.GlobalYearId.Value
            };
            // Here the global number event is sent only from a master, whereas the single-mission
            // path sends it on any role.
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master) await PublishUpdateMissionGlobalNumberEvent(updateMissionGlobalNumberSynchronizationContract, missionData.Id, missionData.SiteId);
        }
    }

    /// <summary>
    /// Keyed by the mission id from MissionInfoDto and built through PrepareGlobalEvent, like the
    /// single create.
    /// </summary>
    public async Task PublishCreateMultipleMissionEvent(AddMultipleMissionSynchronizationContract addMultipleMissionSynchronizationContract, Guid key, Guid siteId)
    {
        var globalEvent = PrepareGlobalEvent(SynchronizationEventType.Mission_Multiple_Create, addMultipleMissionSynchronizationContract, key, siteId);
        await synchronizationEventEmitterService.EmitEvent(globalEvent);
    }
}
