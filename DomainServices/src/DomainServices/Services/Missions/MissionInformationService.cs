/*
 * Loads a mission into an edit form, applies a submitted form back onto the stored mission, and
 * returns a short mission summary. GetEditForm gathers the mission, full lookup lists and the
 * mission's resources into one form contract. Edit reads the old visibility, lock, year and state
 * values before FillMission overwrites them, then fixes up the parent, year, lock state and payer
 * and saves once. After the save it runs side effects: ending shares, closing maps and sessions,
 * client events, a synchronisation event, the notification handler and marker updates.
 * GetMissionBaseInfo returns an empty contract when no mission matches.
 */
using System.Linq;
using Common.Enums;
using Common.Extensions;
using Common.Attributes;
using MediatR;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Notifications.Grpc;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using MessagePriorityEnum = Common.Enums.EntityEnums.MessagePriorityEnum;
using Framework.DataAccess.DataContext;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Missions;

internal class MissionInformationService : IMissionInformationService
{
    private readonly IRepository<Mission> missionRepository;
    private readonly IRepository<AlarmKeyword> alarmKeywordRepository;
    private readonly IRepository<MissionPriority> missionPriorityRepository;
    private readonly IRepository<AlarmDetail> alarmDetailRepository;
    private readonly IRepository<District> districtRepository;
    private readonly IMissionShareService missionShareService;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IMissionYearCalculationSubservice missionYearCalculationSubservice;
    private readonly IMissionChangeClientNotifier missionChangeClientNotifier;
    private readonly IMissionLockingSubservice missionLockingSubservice;
    private readonly IMissionMarkerSubservice missionMarkerSubservice;
    private readonly IMissionMapSubservice missionMapSubservice;

    private readonly ILicenseManager licenseManager;

    private readonly IMissionSynchronizationSubservice missionSynchronizationSubservice;
    private readonly IUserSessionManager userSessionManager;
    private readonly IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository;

    private readonly IMissionService missionService;

    /// <summary>
    /// Invoked once per Edit call, so each edit gets the handler instance this factory returns at
    /// that moment.
    /// </summary>
    private readonly Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory;
    private readonly IMessageCreationSubservice messageCreationSubservice;
    private readonly IMessageSenderSubservice messageSenderSubservice;
    private readonly ILocalizationProvider LocalizationProvider;

    public MissionInformationService(
        IMissionShareService missionShareService,
        IRepository<MissionResource> missionResourceRepository,
        IRepository<Mission> missionRepository,
        IRepository<AlarmKeyword> alarmKeywordRepository,
        IRepository<MissionPriority> missionPriorityRepository,
        IRepository<AlarmDetail> alarmDetailRepository,
        IRepository<District> districtRepository,
        IMissionYearCalculationSubservice missionYearCalculationSubservice,
        IMissionChangeClientNotifier missionChangeClientNotifier,
        IMissionLockingSubservice missionLockingSubservice,
        IMissionMarkerSubservice missionMarkerSubservice,
        IMissionMapSubservice missionMapSubservice,
        ILicenseManager licenseManager,
        IMissionSynchronizationSubservice missionSynchronizationSubservice,
        IUserSessionManager userSessionManager,
        IRepository<ElsMissionTakeOverHistory> elsMissionTakeOverHistoryRepository,
        IMissionService missionService,
        Func<INotificationHandler<MissionNotification>> missionNotificationHandlerFactory,
        IMessageCreationSubservice messageCreationSubservice,
        IMessageSenderSubservice messageSenderSubservice,
        ILocalizationProvider LocalizationProvider)
    {
        this.missionShareService = missionShareService;
        this.missionResourceRepository = missionResourceRepository;
        this.missionRepository = missionRepository;
        this.alarmKeywordRepository = alarmKeywordRepository;
        this.missionPriorityRepository = missionPriorityRepository;
        this.alarmDetailRepository = alarmDetailRepository;
        this.districtRepository = districtRepository;
        this.missionYearCalculationSubservice = missionYearCalculationSubservice;
        this.missionChangeClientNotifier = missionChangeClientNotifier;
        this.missionLockingSubservice = missionLockingSubservice;
        this.missionMarkerSubservice = missionMarkerSubservice;
        this.missionMapSubservice = missionMapSubservice;
        this.licenseManager = licenseManager;
        this.missionSynchronizationSubservice = missionSynchronizationSubservice;
        this.userSessionManager = userSessionManager;
        this.elsMissionTakeOverHistoryRepository = elsMissionTakeOverHistoryRepository;
        this.missionService = missionService;
        this.missionNotificationHandlerFactory = missionNotificationHandlerFactory;
        this.messageCreationSubservice = messageCreationSubservice;
        this.messageSenderSubservice = messageSenderSubservice;
        this.LocalizationProvider = LocalizationProvider;
    }

    /// <summary>
    /// Each lookup list is loaded in full with no filtering. The mission is loaded first because
    /// its category, type and takeover date decide which states and category/type options the form
    /// offers.
    /// </summary>
    public async Task<MissionInformationFormContract> GetEditForm(Guid id, bool isMultiMission = false)
    {
        var mission = await missionRepository.GetSingleByIdAsync(id);

        var alarmKeywords = await alarmKeywordRepository.GetAll().Select(a => new AlarmKeywordContract
        {
            Id = a.Id,
            Name = a.Name,
            Keyword = a.Keyword,
            MissionType = a.MissionType,
            MissionCategoryAndType = a.MissionType == MissionTypeEnum.NotSet ? null : missionService.getCategoryAndTypeFlattened(a.MissionType),
        }).ToListAsync();

        var missionPriorities = await missionPriorityRepository.GetAll().Select(p =>
            new MissionPriorityContract(p)).ToListAsync();

        var alarmDetails = await alarmDetailRepository.GetAll().Select(a => new AlarmDetailContract
        {
            Id = a.Id,
            Name = a.Name
        }).ToListAsync();

        var districts = await districtRepository.GetAll()
       .Select(d => new DistrictContract
        {
            Id = d.Id,
            Name = d.Name
        }).ToListAsync();

        // Multi-mission forms get every state with false as the second argument. Otherwise active
        // states get false and inactive states get true, active ones listed first.
        List<MissionStateContract> missionStates = isMultiMission ?
             MissionStateEnumHelper.AllMissionStatesMultiMissionList.Select(v => new MissionStateContract(v, false)).ToList()
            : MissionStateEnumHelper.ActiveMissionStates.Select(v => new MissionStateContract(v, false)).Concat(MissionStateEnumHelper.InactiveMissionStates.Select(v => new MissionStateContract(v, true))).ToList();
        // An Els mission with no takeover date replaces either list with the Els states, even when
        // isMultiMission is true.
        if (mission.MissionCategory == MissionCategoryEnum.Els && !mission.TakeoverDate.HasValue) missionStates = MissionStateEnumHelper.ElsMissionStates.Select(v => new MissionStateContract(v, false)).ToList();
        // Only name, FMS status and resource mission status are projected for the mission's own
        // resources.
        var missionResources = await missionResourceRepository.GetMany(r => r.MissionId == id)
                  .Select(r => new FormResourceContract(){
                    Name = r.Name,
                    FMSStatus = r.InMissionFMSStatusEnum,
                    ResourceMissionStatus = r.ResourceMissionStatusEnum
                  }).ToListAsync();

        var result = new MissionInformationFormContract(mission)
        {
            AlarmKeywords = alarmKeywords,
            AlarmDetails = alarmDetails,
            MissionCategoryTypeList = MissionCategoryAndTypeHelper.GetTypesAvailableForEditMission(mission.MissionCategory, mission.MissionType),
            Districts = districts,
            MissionStates = missionStates,
            MissionPriorities = missionPriorities,
            MissionResources = missionResources,
        };
        // When the mission has no ExternalId, the form falls back to the ExternalId reached
        // through the first take-over history row for this mission. The result is null when no
        // such row exists.
        if (string.IsNullOrEmpty(result.MissionInformation.ExternalId)) {
            result.MissionInformation.ExternalId = await elsMissionTakeOverHistoryRepository.GetAll().Where(o => o.MissionId == mission.Id).Select(o => o.Mission.ExternalId).FirstOrDefaultAsync();
        }
        return result;
    }

    /// <summary>
    /// The dateModified argument takes precedence over the contract's own DateModified when
    /// stamping the mission.
    /// </summary>
    public async Task<OperationResultContract> Edit(MissionInformationFormInputContract editContract, DateTime? dateModified = null)
    {
        // The MissionAsOrganogramArea navigation is loaded together with the mission, so
        // FillMission and the update see it.
        var mission = await missionRepository.GetSingleByIdAsync(editContract.Id, nameof(Mission.MissionAsOrganogramArea));

        // These three snapshots must be taken before FillMission. They later decide the lock
        // transition, the year recalculation and whether the map marker is updated or deleted.
        var isAlreadyVisibleOnMap = mission.IsVisibleOnMap;
        var isMissionYearEqual = missionYearCalculationSubservice.IsMissionYearEqual(mission.StartDate, editContract.StartDate);
        var isAlreadyLocked = mission.IsLocked;

        var stateChanged = mission.MissionState != editContract.MissionState;
        if (stateChanged)
        {
            // A decline always overwrites AdditionalInformation, with the explanation when it is
            // not blank and with a fixed default text otherwise.
            if (editContract.MissionState == MissionStateEnum.Declined)
            {
                string declineReason = "Mission declined without reason";
                if (!editContract.Explaination.IsNullOrWhiteSpace())
                {
                    declineReason = editContract.Explaination;
                }

                editContract.AdditionalInformation = declineReason;
            }

            if (editContract.MissionState == MissionStateEnum.Finished)
            {
                // EndDate uses the contract's DateModified, or the current UTC time when that is
                // null. It ignores the dateModified parameter, so the two stamps can differ.
                editContract.EndDate = editContract!.DateModified != null ? (DateTime)editContract.DateModified : DateTime.UtcNow;
            }

            // Lock state is derived only on a state change. If the state is unchanged, the
            // IsLocked value submitted in the contract passes through as is.
            editContract.IsLocked = MissionStateEnumHelper.InactiveMissionStates.Contains(editContract.MissionState);
        }

        // The value is null when the parent is unchanged. Old P and new null gives P, so the
        // detached parent is still notified. Old null and new Q gives Q. Old P and new Q gives Q,
        // and P is not added.
        var parentMissionIdChange = editContract.ParentMissionId == mission.ParentMissionId ? null : editContract.ParentMissionId ?? mission.ParentMissionId;

        // The fallback order is the parameter, then the contract, then the current UTC time.
        var modified = dateModified ?? editContract.DateModified ?? DateTime.UtcNow;

        // True when the edit moves the mission into or out of the special operation type. Computed
        // before FillMission, while mission.MissionType still holds the old type. It later
        // triggers a fresh synchronisation run.
        var shouldSyncSettingsChange = (mission.MissionType == MissionTypeEnum.SpecialOperation && editContract.MissionCategoryAndType != MissionCategoryAndTypeFlattened.Mission_SpecialOperation)
            || (mission.MissionType != MissionTypeEnum.SpecialOperation && editContract.MissionCategoryAndType == MissionCategoryAndTypeFlattened.Mission_SpecialOperation);

        MissionInformationFormInputContract.FillMission(mission, editContract);
        
        // This overwrites whatever parent FillMission copied. The submitted id is kept only if a
        // mission with that id exists.
        mission.ParentMissionId = GetValidParentMissionId(editContract.ParentMissionId);

        // The year ids are recalculated only when the subservice judged the old and new start
        // dates to fall in different mission years. GlobalYearId is kept equal to YearId.
        if (!isMissionYearEqual)
        {
            mission.YearId = await missionYearCalculationSubservice.CalculateMissionYearId(mission.StartDate, mission.MissionCategory);
            mission.GlobalYearId = mission.YearId;
        }

        // The locking subservice runs only on a real transition, comparing the post-FillMission
        // value with the snapshot.
        if (mission.IsLocked != isAlreadyLocked)
        {
            if (mission.IsLocked)
            { 
                missionLockingSubservice.SetMissionEntityLocked(mission);
            }
            else 
            {
                missionLockingSubservice.SetMissionEntityUnlocked(mission);
            }
        }

        // A payer is never kept on a non-chargeable operation.
        if(!mission.OperationIsChargeable) {
            mission.RecordPayer = null;
        }

        mission.DateModified = modified;

        // Every notification and event below runs after this single save.
        await missionRepository.UpdateAsync(mission);

        if (mission.MissionState == MissionStateEnum.Finished)
        {
            // If the mission becomes closed - finish its sharing if any
            await missionShareService.SetSharingEndDate(mission.Id);
        }

        // This test uses the contract's IsLocked rather than mission.IsLocked, and declines also
        // count. The steps run only if the mission was unlocked before the edit, so re-saving a
        // locked mission does not repeat them.
        if ((editContract.IsLocked || (stateChanged && editContract.MissionState == MissionStateEnum.Declined)) && !isAlreadyLocked)
        {
            // If a mission becomes locked - exit all map sessions,
            // send message to all involved users to close the mission page
            // and send notification to lock the missions in users' mission lists
            await missionMapSubservice.ExitAllMapsInMission(mission.Id);

            // Map sessions are exited first, then user sessions on the mission are closed, then
            // clients are told to lock it.
            await userSessionManager.CloseMission(mission.Id);

            await missionChangeClientNotifier.Notify(new MissionLockEvent
            {
                ActionType = ActionTypeEnum.Update,
                MissionIds = new List<Guid> { mission.Id }
            });
        }

        // The edited mission is always notified. The old or new parent is added when the parent
        // link changed, so both list entries refresh.
        List<Guid> notifyIds = new List<Guid>() { mission.Id };
        if (parentMissionIdChange != null) {
            notifyIds.Add((Guid)parentMissionIdChange);
        }
        await missionChangeClientNotifier.Notify(new MissionChangeEvent
        {
            ActionType = ActionTypeEnum.Update,
            MissionIds = notifyIds
        });

        // The event carries the resolved modified timestamp, so synchronisation uses the same
        // stamp written to DateModified.
        await missionSynchronizationSubservice.PublishEditMissionEvent(editContract, mission.Id, modified, mission.SiteId);

        var missionHandler = missionNotificationHandlerFactory();
        // The notification carries the saved mission entity, marked as Updated, with an empty text
        // argument.
        await missionHandler.Handle(new MissionNotification(mission, MissionNotificationChangeType.Updated, ""), CancellationToken.None);

        // This runs after the edit event has been published and the handler has finished.
        if(shouldSyncSettingsChange) await missionSynchronizationSubservice.TryRunSynchronizationForExistingMission(mission.Id);

        // Visible after the edit sends an update. Visible only before sends a delete. Invisible
        // both before and after sends nothing.
        if (mission.IsVisibleOnMap)
        {
            await missionMarkerSubservice.SendMarkerUpdatedNotificationAsync(mission.Id);
        }
        else if (isAlreadyVisibleOnMap)
        {
            await missionMarkerSubservice.SendMarkerDeletedNotificationAsync(mission.Id);
        }

        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// A null input returns null without a query. Otherwise a synchronous existence check keeps the
    /// id or drops it to null.
    /// </summary>
    private Guid? GetValidParentMissionId(Guid? parentMissionId)
    {
        if (parentMissionId == null)
            return null;

        // The null case has already returned above, so this always yields the given id.
        var parentId = parentMissionId ?? default;
        return missionRepository.Any(m => m.Id == parentId) ? parentId : null;
    }

    /// <summary>
    /// Projects only summary fields in the query. IsParentMission is true when at least one child
    /// mission exists.
    /// </summary>
    public async Task<MissionBaseInfoContract> GetMissionBaseInfo(Guid id)
    {
        var mission = await missionRepository.GetMany(x => x.Id == id).Select(x =>
        new MissionBaseInfoContract()
        {
            YearID = x.YearId,
            AlarmKeyword = x.AlarmKeyword,
            AlarmDetail = x.AlarmDetail,
            StartDate = x.StartDate,
            EndDate = x.EndDate,
            DispatchNumber = x.DispatchNumber,
            MapLatitude = x.MapLatitude,
            MapLongitude = x.MapLongitude,
            IsParentMission = x.ChildMissions != null && x.ChildMissions.Any(),
            MissionType = new EnumContract<MissionTypeEnum>(x.MissionType),
            MissionCategory = new EnumContract<MissionCategoryEnum>(x.MissionCategory),
            Description = x.Description
        }).FirstOrDefaultAsync();

        // An unknown id yields a contract with default values instead of null.
        return mission ?? new MissionBaseInfoContract();
    }

    /// <summary>
    /// Builds a system note whose text is the localized state-change phrase, then the localized new
    /// state, then ": explanation" when one is given. For example, "phrase state: reason".
    /// </summary>
    private async Task CreateMissionStatusChangeMessage(MissionInformationFormInputContract editContract, Mission mission)
    {
        var session = await this.userSessionManager.GetCurrentUserSession();

        // The sender is built from the current session's role and department station. The code
        // assumes a session exists.
        var createMessageSender = new CreateMessageSenderDto()
        {
            RoleId = session!.CurrentRoleId,
            DepartmentId = session.DepartmentStationId
        };

        var missionStatusChangeTranslation = this.LocalizationProvider.GetLocalizedValue("MissionStateChangeMessage");

        // The translation key comes from the state's TranslationKey attribute, falling back to the
        // enum member name, and is localized on the next step.
        var newMissionStateTranslation = editContract.MissionState
            .GetAttributeOfType<TranslationKeyAttribute>()?.TranslationKey
            ?? editContract.MissionState.ToString();

        newMissionStateTranslation = this.LocalizationProvider.GetLocalizedValue(newMissionStateTranslation);

        missionStatusChangeTranslation = $"{missionStatusChangeTranslation} {newMissionStateTranslation}";

        if (!string.IsNullOrEmpty(editContract.Explaination))
        {
            missionStatusChangeTranslation = $"{missionStatusChangeTranslation}: {editContract.Explaination}";
        }

        // The message is stored as completed, incoming, normal priority and system transport. It
        // gets a fresh group key and has no parent message.
        var message = new MessageDto
        {
            MissionId = mission.Id,
            Text = missionStatusChangeTranslation,
            Status = MessageStatusEnum.Completed,
            Priority = MessagePriorityEnum.Normal,
            Direction = MessageDirectionEnum.Incoming,
            TransportWay = MessageTransportWayEnum.System,
            ParentMessageId = null,
            MessageGroupKey = Guid.NewGuid(),
            Sender = await messageSenderSubservice.CreateMessageSender(createMessageSender),
        };

        // The created message returned here is discarded.
        var _ = await messageCreationSubservice.CreateMessage(MessageCategoryEnum.SystemNote, message);
    }
}
