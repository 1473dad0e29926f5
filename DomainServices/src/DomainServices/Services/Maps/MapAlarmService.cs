/*
 * Reads, sets and revokes three kinds of mission alarm: a crisis alarm and a press-conference
 * alarm stored on the Mission entity, and a briefing alarm stored per mission and department
 * station in MissionDepartmentData. Each getter takes the mission (and station) from the current
 * user session and projects the first matching row into a contract. Each setter or revoker
 * resolves the mission id from its argument or the session. It then writes the repository, pushes
 * the change to clients through that alarm's notifier, posts a map note when the session has a
 * current mission, and emits a mission synchronization event. The order of these steps differs
 * between methods.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.Alarms;
using DomainServices.Contracts.Maps.Alarms.ChangeEvents;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Framework.Exceptions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Maps;

/// <summary>
/// Every public method awaits the user session first, because the mission, station and site ids it
/// acts on can come from there.
/// </summary>
public class MapAlarmService : IMapAlarmService
{
    private readonly IUserSessionManager _userSessionManager;
    private readonly IRepository<Mission> _missionRepository;
    private readonly IRepository<MissionDepartmentData> _missionDepartmentDataRepository;
    private readonly ICrisisAlarmChangeClientNotifier _crisisAlarmChangedClientNotifier;
    private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;
    private readonly IBriefingAlarmChangeClientNotifier _briefingAlarmChangedClientNotifier;
    private readonly IPressConferenceAlarmChangeClientNotifier _pressConferenceAlarmChangedClientNotifier;
    private readonly IMapNoteService _mapNoteService;

    public MapAlarmService(
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IUserSessionManager userSessionManager,
        IRepository<Mission> missionRepository,
        IRepository<MissionDepartmentData> missionDepartmentDataRepository,
        ICrisisAlarmChangeClientNotifier crisisAlarmChangedClientNotifier,
        IBriefingAlarmChangeClientNotifier briefingAlarmChangedClientNotifier,
        IPressConferenceAlarmChangeClientNotifier pressConferenceAlarmChangedClientNotifier,
        IMapNoteService mapNoteService)
    {
        _synchronizationEventEmitterService = synchronizationEventEmitterService;
        _userSessionManager = userSessionManager;
        _missionRepository = missionRepository;
        _missionDepartmentDataRepository = missionDepartmentDataRepository;
        _crisisAlarmChangedClientNotifier = crisisAlarmChangedClientNotifier;
        _briefingAlarmChangedClientNotifier = briefingAlarmChangedClientNotifier;
        _pressConferenceAlarmChangedClientNotifier = pressConferenceAlarmChangedClientNotifier;
        _mapNoteService = mapNoteService;
    }

    /// <summary>
    /// The filter excludes missions whose alarm is NoAlarm or whose date is null, which is exactly
    /// the state RevokeCrisisAlarm leaves. A revoked alarm, or a session without a current mission,
    /// therefore matches no row and FirstOrDefaultAsync yields the default value.
    /// </summary>
    public async Task<GetCrisisAlarmContract> GetCrisisAlarm()
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        // The null-forgiving operator on CrisisAlarmDate relies on the HasValue condition in the
        // same filter.
        return await _missionRepository.GetMany(a => a.Id == currentUser.CurrentMissionId && a.CrisisAlarmEnum != CrisisAlarmEnum.NoAlarm && a.CrisisAlarmDate.HasValue).Select(a => new GetCrisisAlarmContract
        {
            AlarmDate = a.CrisisAlarmDate!.Value,
            AlarmType = a.CrisisAlarmEnum,
        }).FirstOrDefaultAsync();
    }
    
    
    /// <summary>
    /// SpecifyKind only relabels the value as UTC without shifting it, so any input is read as UTC
    /// and then moved to Berlin local time. For example, 12:00 becomes 14:00 under summer time and
    /// 13:00 in winter.
    /// </summary>
    private static DateTime ToCest(DateTime dt) =>
        TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dt, DateTimeKind.Utc),
            TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin"));

    /// <summary>
    /// Wraps a payload in a Mission-category synchronization event for the given mission and site;
    /// callers pass either the request contract or string.Empty as the payload.
    /// </summary>
    private BaseMissionSynchronizationEvent PrepareEvent(
        SynchronizationEventType type,
        object contract,
        Guid missionId,
        Guid siteId
    )
    {
        return new BaseMissionSynchronizationEvent(
            type,
            SynchronizationEventCategory.Mission,
            missionId,
            contract,
            null,
            siteId);
    }

    /// <summary>
    /// Explicit missionId wins over the session's current mission; the alarm date is stored as
    /// given and only converted for the map note.
    /// </summary>
    public async Task<OperationResultContract> SetCrisisAlarm(SetCrisisAlarmContract setCrisisAlarmContract,
        Guid? missionId = null)
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        // With no id from either source the call returns a failed result with an empty message
        // instead of throwing.
        if (missionId == null && currentUser.CurrentMissionId == null)
        {
            return new OperationResultContract(false, "");
        }

        missionId ??= currentUser.CurrentMissionId!.Value;

        var mission = await _missionRepository.GetFirstOrDefaultAsync(m => m.Id == missionId.Value);
        if (mission == null)
        {
            // An id that resolves to no mission throws instead of returning a failed result, so
            // callers must handle both outcomes.
            throw new ObjectNotFoundException($"Mission with id {missionId} was not found");
        }

        mission.CrisisAlarmEnum = setCrisisAlarmContract.AlarmType;
        mission.CrisisAlarmDate = setCrisisAlarmContract.AlarmDate;
        await _missionRepository.UpdateAsync(mission);
        // The client payload is built from the request contract, not re-read from the saved
        // entity.
        await _crisisAlarmChangedClientNotifier.Notify(new CrisisAlarmChangeEvent(missionId.Value,
            new GetCrisisAlarmContract()
            {
                AlarmDate = setCrisisAlarmContract.AlarmDate,
                AlarmType = setCrisisAlarmContract.AlarmType
            }));
        // The guard tests the session, not the argument, so an explicit missionId gets a note only
        // if the caller also has a current mission; the note always goes to the resolved
        // missionId.
        if(currentUser.CurrentMissionId is not null) await _mapNoteService.SendCrisisAlarmNote(missionId.Value, setCrisisAlarmContract.AlarmType, ToCest(setCrisisAlarmContract.AlarmDate));
        // Uses the mission's own SiteId, whereas the briefing and press-conference methods take
        // the site from the session.
        await _synchronizationEventEmitterService.EmitEvent(PrepareEvent(SynchronizationEventType.Mission_SetCrisisAlarm,
                setCrisisAlarmContract,
                missionId.Value,
                mission.SiteId)
        );
        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Clears the alarm to NoAlarm with a null date, the state GetCrisisAlarm filters out.
    /// </summary>
    public async Task<OperationResultContract> RevokeCrisisAlarm(Guid? missionId = null)
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        if (missionId == null && currentUser.CurrentMissionId == null)
        {
            return new OperationResultContract(false, "");
        }

        missionId ??= currentUser.CurrentMissionId!.Value;

        var mission = await _missionRepository.GetFirstOrDefaultAsync(m => m.Id == missionId.Value);
        if (mission == null)
        {
            throw new ObjectNotFoundException($"Mission with id {missionId} was not found");
        }

        mission.CrisisAlarmEnum = CrisisAlarmEnum.NoAlarm;
        mission.CrisisAlarmDate = null;
        await _missionRepository.UpdateAsync(mission);
        // A null payload tells clients that no crisis alarm is active.
        await _crisisAlarmChangedClientNotifier.Notify(new CrisisAlarmChangeEvent(missionId.Value, null));
        // The note receives DateTime.Now directly, without the ToCest conversion used when
        // setting.
        if(currentUser.CurrentMissionId is not null) await _mapNoteService.SendCrisisAlarmNote(missionId.Value, CrisisAlarmEnum.NoAlarm, DateTime.Now);
        await _synchronizationEventEmitterService.EmitEvent(PrepareEvent(SynchronizationEventType.Mission_RevokeCrisisAlarm,
                string.Empty,
                missionId.Value,
                mission.SiteId)
        );
        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Scoped to both the current mission and the session's department station, so each station of
    /// one mission sees only its own briefing alarm.
    /// </summary>
    public async Task<GetBriefingAlarmContract> GetBriefingAlarm()
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        return await _missionDepartmentDataRepository.GetMany(a =>
            a.MissionId == currentUser.CurrentMissionId && a.DepartmentStationId == currentUser.DepartmentStationId &&
            a.BriefingAlarmDate.HasValue).Select(a => new GetBriefingAlarmContract
        {
            AlarmDate = a.BriefingAlarmDate!.Value,
        }).FirstOrDefaultAsync();
    }

    /// <summary>
    /// Upserts the briefing row for the resolved mission and the session's department station, even
    /// when missionId is passed explicitly.
    /// </summary>
    public async Task<OperationResultContract> SetBriefingAlarm(SetBriefingAlarmContract setBriefingAlarmContract,
        Guid? missionId = null)
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        if (missionId == null && currentUser.CurrentMissionId == null)
        {
            return new OperationResultContract(false, "");
        }

        missionId ??= currentUser.CurrentMissionId!.Value;

        var departmentStationId = currentUser.DepartmentStationId;
        var briefingAlarm = await _missionDepartmentDataRepository.GetFirstOrDefaultAsync(a =>
            a.MissionId == missionId.Value && a.DepartmentStationId == departmentStationId);

        // The map note and the synchronization event go out before the row is inserted or updated,
        // so they are already sent if the write then fails. SiteId!.Value throws when the session
        // has no site.
        if(currentUser.CurrentMissionId is not null) await _mapNoteService.SendBriefingNote(missionId.Value, ToCest(setBriefingAlarmContract.AlarmDate));
        await _synchronizationEventEmitterService.EmitEvent(PrepareEvent(SynchronizationEventType.Mission_SetBriefingAlarm,
                setBriefingAlarmContract,
                missionId.Value,
                currentUser.SiteId!.Value)
        );

        // No row yet for this mission and station means insert; otherwise only the date is
        // overwritten. Both paths send clients the same payload.
        if (briefingAlarm == null)
        {
            var newBriefingAlarm = new MissionDepartmentData
            {
                BriefingAlarmDate = setBriefingAlarmContract.AlarmDate,
                MissionId = missionId.Value,
                DepartmentStationId = departmentStationId,
            };
            await _missionDepartmentDataRepository.AddAsync(newBriefingAlarm);
            await _briefingAlarmChangedClientNotifier.Notify(new BriefingAlarmChangeEvent(missionId.Value,
                departmentStationId,
                new GetBriefingAlarmContract()
                {
                    AlarmDate = setBriefingAlarmContract.AlarmDate,
                }));
            return new OperationResultContract(true, "");
        }
        else
        {
            briefingAlarm.BriefingAlarmDate = setBriefingAlarmContract.AlarmDate;
            await _missionDepartmentDataRepository.UpdateAsync(briefingAlarm);
            await _briefingAlarmChangedClientNotifier.Notify(new BriefingAlarmChangeEvent(missionId.Value,
                                                                                          departmentStationId,
                new GetBriefingAlarmContract()
                {
                    AlarmDate = setBriefingAlarmContract.AlarmDate,
                }));
            return new OperationResultContract(true, "");
        }
    }

    /// <summary>
    /// Removes the whole MissionDepartmentData row instead of clearing its date, so a later
    /// SetBriefingAlarm inserts a fresh row.
    /// </summary>
    public async Task<OperationResultContract> RevokeBriefingAlarm(Guid? missionId = null)
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        if (missionId == null && currentUser.CurrentMissionId == null)
        {
            return new OperationResultContract(false, "");
        }

        missionId ??= currentUser.CurrentMissionId!.Value;
        var departmentStationId = currentUser.DepartmentStationId;
        var briefingAlarm = await _missionDepartmentDataRepository.GetFirstOrDefaultAsync(a =>
            a.MissionId == missionId.Value && a.DepartmentStationId == departmentStationId);

        // Emitted before the lookup result is checked, so peers receive the revoke even when this
        // node has no row.
        await _synchronizationEventEmitterService.EmitEvent(PrepareEvent(SynchronizationEventType.Mission_RevokeBriefingAlarm,
            string.Empty,
            missionId.Value,
            currentUser.SiteId!.Value));

        if (briefingAlarm == null)
        {
            // No DB row to delete → still fine
            return new OperationResultContract(true, "");
        }

        // Delete, client notification and note happen only when a row existed, unlike the crisis
        // and press-conference revokes, which always notify.
        await _missionDepartmentDataRepository.DeleteAsync(briefingAlarm);
        await _briefingAlarmChangedClientNotifier.Notify(new BriefingAlarmChangeEvent(missionId.Value,
            departmentStationId,
            null));
        // A null date signals the map note service that the briefing is cancelled.
        if(currentUser.CurrentMissionId is not null) await _mapNoteService.SendBriefingNote(missionId.Value, null);
        return new OperationResultContract(true, "");
    }
    
    /// <summary>
    /// Only the date decides whether an alarm exists; a null location still yields a contract with
    /// a null locationString.
    /// </summary>
    public async Task<GetPressConferenceAlarmContract> GetPressConferenceAlarm()
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        return await _missionRepository.GetMany(a =>
            a.Id == currentUser.CurrentMissionId &&
            a.PressConferenceAlarmDate.HasValue).Select(a =>
            new GetPressConferenceAlarmContract
            {
                AlarmDate = a.PressConferenceAlarmDate!.Value,
                locationString = a.PressConferenceAlarmLocation,
            }).FirstOrDefaultAsync();
    }

    /// <summary>
    /// Overwrites both date and location on the mission; unlike the briefing flow, the entity is
    /// saved before anything is sent out.
    /// </summary>
    public async Task<OperationResultContract> SetPressConferenceAlarm(
        SetPressConferenceAlarmContract setPressConferenceAlarmContract, Guid? missionId = null)
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        if (missionId == null && currentUser.CurrentMissionId == null)
        {
            return new OperationResultContract(false, "");
        }

        missionId ??= currentUser.CurrentMissionId!.Value;

        var mission = await _missionRepository.GetFirstOrDefaultAsync(m => m.Id == missionId.Value);
        if (mission == null)
        {
            throw new ObjectNotFoundException($"Mission with id {missionId} was not found");
        }

        mission.PressConferenceAlarmDate = setPressConferenceAlarmContract.AlarmDate;
        mission.PressConferenceAlarmLocation = setPressConferenceAlarmContract.locationString;
        await _missionRepository.UpdateAsync(mission);
        // The payload is read back from the entity just assigned, so
        // PressConferenceAlarmDate.Value carries the requested date.
        await _pressConferenceAlarmChangedClientNotifier.Notify(new PressConferenceAlarmChangeEvent(missionId.Value,
            new GetPressConferenceAlarmContract()
            {
                AlarmDate = mission.PressConferenceAlarmDate.Value,
                locationString = mission.PressConferenceAlarmLocation,
            }));
        await _synchronizationEventEmitterService.EmitEvent(PrepareEvent(SynchronizationEventType.Mission_SetPressConferenceAlarm,
                setPressConferenceAlarmContract,
                missionId.Value,
                currentUser.SiteId!.Value)
        );
        // Here the map note follows the synchronization event, the reverse of the briefing order;
        // the date is converted with ToCest as for the other notes.
        if(currentUser.CurrentMissionId is not null) await _mapNoteService.SendPressConferenceNote(missionId.Value, mission.PressConferenceAlarmLocation, ToCest(mission.PressConferenceAlarmDate.Value));
        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Clears location and date together, the state GetPressConferenceAlarm treats as no alarm.
    /// </summary>
    public async Task<OperationResultContract> RevokePressConferenceAlarm(Guid? missionId = null)
    {
        var currentUser = await _userSessionManager.GetCurrentUserSession();

        if (missionId == null && currentUser.CurrentMissionId == null)
        {
            return new OperationResultContract(false, "");
        }

        missionId ??= currentUser.CurrentMissionId!.Value;


        var mission = await _missionRepository.GetFirstOrDefaultAsync(m => m.Id == missionId.Value);
        if (mission == null)
        {
            throw new ObjectNotFoundException($"Mission with id {missionId} was not found");
        }

        mission.PressConferenceAlarmLocation = null;
        mission.PressConferenceAlarmDate = null;
        await _missionRepository.UpdateAsync(mission);
        // A null payload tells clients the press conference alarm is gone.
        await _pressConferenceAlarmChangedClientNotifier.Notify(new PressConferenceAlarmChangeEvent(missionId.Value, null));
        // An empty location and a null date mark the cancelled press conference for the map note
        // service.
        if(currentUser.CurrentMissionId is not null) await _mapNoteService.SendPressConferenceNote(missionId.Value, string.Empty, null);

        // The synchronization event is emitted last, after the write, client notification and note
        // have completed.
        await _synchronizationEventEmitterService.EmitEvent(PrepareEvent(
                SynchronizationEventType.Mission_RevokePressConferenceAlarm,
                string.Empty,
                missionId.Value,
                currentUser.SiteId!.Value)
        );
        return new OperationResultContract(true, "");
    }
}
