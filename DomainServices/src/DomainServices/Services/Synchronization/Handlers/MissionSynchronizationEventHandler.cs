/*
 * Applies mission-related synchronization events to local data by switching on the event type and
 * calling the matching mission, sharing, alarm, equipment, simulation or timer service, or a
 * simulation repository. There are two entry points. HandleEvent runs the action and returns
 * nothing. ResolveEvent runs nearly the same actions and returns a bool, which is false for event
 * types it has no case for. Both open a scope for the event's session and call the base
 * implementation before switching. Most handlers deserialize the event's Contract with JsonHelper
 * into a type picked by the event type and treat the event Key as the entity id. Mission creation
 * and bulk permanent deletion share one static semaphore, and many handlers check for existence
 * first so that a repeated event does not add the same entity twice.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Mission;
using Common;
using Common.Enums.EntityEnums;
using Contracts.Mission;
using Contracts.Mission.MissionEquipment;
using Contracts.Mission.SimulationEntities;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps.Alarms;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Templates;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization.Handlers;
using Dto.Missions;
using Enums;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Handlers
{
    /// <summary>
    /// Handles events of the Mission category. Only the Mission repository goes to the base class;
    /// everything else this class needs comes in through its own constructor and fields.
    /// </summary>
    public class MissionSynchronizationEventHandler : BaseMissionSynchronizationEventHandler<Mission>, ISynchronizationEventHandler
    {
        /// <summary>
        /// Every injected dependency below is hidden from debugger variable windows by
        /// DebuggerBrowsableState.Never. None of these fields is assigned anywhere except the
        /// constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMissionChangeClientNotifier _missionChangeClientNotifier;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMapAlarmService _mapAlarmService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMissionEquipmentService _missionEquipmentService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMissionService _missionService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMissionInformationService _missionInformationService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IElsMissionService _elsMissionService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IMissionShareService _missionShareService;

        /// <summary>
        /// The simulation entity repositories, one per entity type, are used by the add and edit
        /// handlers. Each handler first tests whether the event key already exists, then adds or
        /// updates one entity.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IRepository<SimulationEvent> _eventsRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IRepository<SimulationInformation> _infosRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IRepository<SimulationWeather> _weatherRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IRepository<SimulationTimer> _timerRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IRepository<SimulationMessage> _messageRepository;

        /// <summary>
        /// Used only for simulation message attachments: adding them from an event and deleting
        /// them for a site.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ISimulationMessageAttachmentService _simulationMessageAttachmentService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ISimulationTimerService _simulationTimerService;

        /// <summary>
        /// Supplies a fresh DataEntitiesContext for the bulk simulation deletes. That context is
        /// disposed when the delete handler returns, apart from whatever context the repositories
        /// use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDataContextProvider<DataEntitiesContext> _dataContextProvider;

        /// <summary>
        /// Opens the per-session scope that wraps each HandleEvent and ResolveEvent call, including
        /// the base call and every handler run inside it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ISynchronizationHandlerScopeProvider _synchronizationHandlerScopeProvider;

        /// <summary>
        /// Only missionsRepository is passed to the base constructor. Every other argument is
        /// stored unchanged in the field of the same name.
        /// </summary>
        public MissionSynchronizationEventHandler(IMissionChangeClientNotifier missionChangeClientNotifier, IMapAlarmService mapAlarmService, IMissionEquipmentService missionEquipmentService, IMissionService missionService, IRepository<Mission> missionsRepository, IMissionInformationService missionInformationService, IElsMissionService elsMissionService, IMissionShareService missionShareService, IRepository<SimulationEvent> eventsRepository, IRepository<SimulationInformation> infosRepository, IRepository<SimulationWeather> weatherRepository, IRepository<SimulationTimer> timerRepository, IRepository<SimulationMessage> messageRepository, ISimulationMessageAttachmentService simulationMessageAttachmentService, ISimulationTimerService simulationTimerService, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(missionsRepository)
        {
            _missionChangeClientNotifier = missionChangeClientNotifier;
            _mapAlarmService = mapAlarmService;
            _missionEquipmentService = missionEquipmentService;
            _missionService = missionService;
            _missionInformationService = missionInformationService;
            _elsMissionService = elsMissionService;
            _missionShareService = missionShareService;
            _eventsRepository = eventsRepository;
            _infosRepository = infosRepository;
            _weatherRepository = weatherRepository;
            _timerRepository = timerRepository;
            _messageRepository = messageRepository;
            _simulationMessageAttachmentService = simulationMessageAttachmentService;
            _simulationTimerService = simulationTimerService;
            _dataContextProvider = dataContextProvider;
            _synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        }

        /// <summary>
        /// Reports Mission as the category of synchronization events this handler is for.
        /// </summary>
        public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Mission;

        /// <summary>
        /// Runs the base HandleEvent first, then the action for the event type, all inside one
        /// session scope. Event types without a case fall through the switch and do nothing. Where
        /// a helper returns a bool, the result is discarded on this path.
        /// </summary>
        public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
        {
            // The using block disposes the scope when the switch finishes and also when a handler
            // throws, so a failed event still closes its scope.
            using (_synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.HandleEvent(currentEvent);
                var eventType = currentEvent.EventType;
                switch (eventType)
                {
                    // All six alarm cases go to one helper that switches on the same type again.
                    // The event has to be a BaseMissionSynchronizationEvent, because the helper
                    // reads MissionId and Contract from the result of the as-cast.
                    case SynchronizationEventType.Mission_SetCrisisAlarm:
                        await HandelCrisisAlarm(SynchronizationEventType.Mission_SetCrisisAlarm, currentEvent as BaseMissionSynchronizationEvent);
                        break;
                    case SynchronizationEventType.Mission_SetBriefingAlarm:
                        await HandelCrisisAlarm(SynchronizationEventType.Mission_SetBriefingAlarm, currentEvent as BaseMissionSynchronizationEvent);
                        break;
                    case SynchronizationEventType.Mission_SetPressConferenceAlarm:
                        await HandelCrisisAlarm(SynchronizationEventType.Mission_SetPressConferenceAlarm, currentEvent as BaseMissionSynchronizationEvent);
                        break;
                    case SynchronizationEventType.Mission_RevokePressConferenceAlarm:
                        await HandelCrisisAlarm(SynchronizationEventType.Mission_RevokePressConferenceAlarm, currentEvent as BaseMissionSynchronizationEvent);
                        break;
                    case SynchronizationEventType.Mission_RevokeCrisisAlarm:
                        await HandelCrisisAlarm(SynchronizationEventType.Mission_RevokeCrisisAlarm, currentEvent as BaseMissionSynchronizationEvent);
                        break;
                    case SynchronizationEventType.Mission_RevokeBriefingAlarm:
                        await HandelCrisisAlarm(SynchronizationEventType.Mission_RevokeBriefingAlarm, currentEvent as BaseMissionSynchronizationEvent);
                        break;
                    case SynchronizationEventType.Mission_Intial_Create:
                        await HandleIntialMissionCreate(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Create:
                        await HandleMissionCreate(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Intial_ShareSettings:
                        await HandleIntialShareSettings(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Multiple_PermanentlyDelete:
                        await HandleMissionMultiplePermanentlyDelete(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Multiple_Create:
                        await HandleMultipleMissionCreate(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Delete:
                        await HandleMissionDelete(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_UnDelete:
                        await HandleMissionUnDelete(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_PermanentlyDelete:
                        await HandleMissionPermanentlyDelete(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_UpdateGlobalNumber:
                        await HandleMissionUpdateGlobalNumber(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_API_Edit:
                        await HandleMissionAPIUpdate(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Edit:
                        // The delegate's parameter type picks the contract type for this case. The
                        // edit receives the inner form contract together with the wrapper's
                        // DateModified and returns its task directly, without an async wrapper.
                        await HandleSingleOperation(currentEvent, delegate (BaseSynchronizationUpdateContract<MissionInformationFormInputContract> a)
                        {
                            return _missionInformationService.Edit(a.Contract, a.DateModified);
                        });
                        break;
                    case SynchronizationEventType.Mission_Lock:
                        // Lock and unlock deserialize inline instead of going through
                        // HandleSingleOperation. Both pass the mission id from the inner contract
                        // and the wrapper's DateModified, exactly as ResolveMissionLock and
                        // ResolveMissionUnlock do.
                        var missionLockEventData = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract>>(currentEvent.Contract);
                        await _missionService.LockSingle(missionLockEventData.Contract.MissionId, missionLockEventData.DateModified);
                        break;
                    case SynchronizationEventType.Mission_Unlock:
                        var missionUnlockEventData = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract>>(currentEvent.Contract);
                        await _missionService.UnlockSingle(missionUnlockEventData.Contract.MissionId, missionUnlockEventData.DateModified);
                        break;
                    case SynchronizationEventType.Mission_Els_Takeover:
                        // The takeover contract is used unwrapped here, unlike the other single
                        // operations that take a BaseSynchronizationUpdateContract.
                        await HandleSingleOperation(currentEvent, async delegate (MissionTakeoverContract b)
                        {
                            await HandleMissionTakeover(b);
                        });
                        break;
                    case SynchronizationEventType.MissionEnterToElsOperation:
                        // Assigns the mission to the current user's department, stamped with the
                        // wrapper's DateModified.
                        await HandleSingleOperation(currentEvent, async delegate (BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract> d)
                        {
                            await _missionService.AssignMissionToCurrentUserDepartment(d.Contract.MissionId, d.DateModified);
                        });
                        break;
                    case SynchronizationEventType.Mission_Update_Sharing_Settings:
                        // Uses the same deserialization and Update overload with DateModified as
                        // ResolveMissionShareUpdate.
                        var missionShareEditEventData = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MissionShareFormInputContract>>(currentEvent.Contract);
                        await _missionShareService.Update(missionShareEditEventData.Contract, missionShareEditEventData.DateModified);
                        break;
                    case SynchronizationEventType.Mission_Update_Main_Department:
                        // Reuses the resolve method; its bool result is ignored here.
                        await ResolveChangeMainDepartment(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Organogram_Template_Use:
                        await HandleMissionUseOrganogramTemplate(currentEvent);
                        break;
                    case SynchronizationEventType.MissionEquipmentInitialRange:
                        // The three equipment cases pass shouldCheckExistence: false to the base
                        // helper. The initial range adds equipment with resources from the inner
                        // contract of the create wrapper.
                        await HandleSingleOperation<BaseSynchronizationCreateContract<AddInitialMissionEquipmentContract>>(
                            currentEvent,
                            async contract => await _missionEquipmentService.AddEquipmentWithResources(contract.Contract),
                            shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_SpecialEquipment_Edit:
                        // The equipment id comes from the event Key, not the contract. A null Key
                        // makes Key!.Value throw InvalidOperationException when the delegate runs.
                        await HandleSingleOperation<AddEditMissionEquipmentContract>(
                            currentEvent,
                            async contract => await _missionEquipmentService.Edit(contract, currentEvent.Key!.Value),
                            shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_SpecialEquipment_Delete:
                        // Delete ignores the deserialized contract apart from its type and removes
                        // the equipment identified by the event Key.
                        await HandleSingleOperation<BaseSynchronizationDeleteContract>(
                            currentEvent,
                            async contract => await _missionEquipmentService.Delete(currentEvent.Key!.Value),
                            shouldCheckExistence: false);
                        break;
                    case SynchronizationEventType.Mission_SimulationEntity_Add:
                        // The simulation handlers take the raw contract object and the nullable
                        // Key. The add and edit handlers return early when Key is null.
                        await HandleSimulationEntityAdd(currentEvent.Contract, currentEvent.Key);
                        break;
                    case SynchronizationEventType.Mission_SimulationMessageAttachments_Add:
                        await HandleSimulationMessageAttachmentsAdd(currentEvent.Contract, currentEvent.Key);
                        break;
                    case SynchronizationEventType.Mission_SimulationMessageAttachments_Delete:
                        // Attachment deletion is scoped by SiteId instead of Key. A null SiteId
                        // throws InvalidOperationException at .Value before the handler is
                        // entered.
                        await HandleSimulationMessageAttachmentsDelete(currentEvent.Contract, currentEvent.SiteId!.Value);
                        break;
                    case SynchronizationEventType.Mission_SimulationEntity_Edit:
                        await HandleSimulationEntityEdit(currentEvent.Contract, currentEvent.Key);
                        break;
                    case SynchronizationEventType.Mission_SimulationEntity_Delete:
                        await HandleSimulationEntityDelete(currentEvent.Contract, currentEvent.Key);
                        break;
                    // The three timer cases read the mission id and time from the contract itself,
                    // so the event Key is not used.
                    case SynchronizationEventType.Mission_Simulation_TimerStart:
                        await HandleTimerStart(currentEvent.Contract);
                        break;
                    case SynchronizationEventType.Mission_Simulation_TimerPause:
                        await HandleTimerPause(currentEvent.Contract);
                        break;
                    case SynchronizationEventType.Mission_Simulation_TimerJump:
                        await HandleTimerJump(currentEvent.Contract);
                        break;
                }
            }
        }

        /// <summary>
        /// Requires a Key and throws SynchronizationException without one. The contract is
        /// optional; when present, only its DateDeleted is passed along to the undelete.
        /// </summary>
        private async Task HandleMissionUnDelete(BaseSynchronizationEvent currentEvent)
        {
            if (!currentEvent.Key.HasValue)
                throw new SynchronizationException("Event EventType must have key defined");

            var deleteDate = TryGetMissionContractDeleteDate(currentEvent);
            await _missionService.UndeleteSingle(currentEvent.Key.Value, deleteDate);
        }

        /// <summary>
        /// Wraps the single Key in a one-item ListIdsContract so the same bulk
        /// PermanentlyDeleteMany path serves one mission. A null Key throws
        /// InvalidOperationException before anything is deleted.
        /// </summary>
        private async Task HandleMissionPermanentlyDelete(BaseSynchronizationEvent currentEvent)
        {
            var missionPermanentlyDeleteContract = new ListIdsContract
            {
                Ids = new List<Guid> { currentEvent.Key!.Value }
            };

            await _missionService.PermanentlyDeleteMany(missionPermanentlyDeleteContract);
            // Notifies clients only after the delete succeeded, with a Delete action and the one
            // removed id. The multiple-delete handlers in this class send no such notification.
            await _missionChangeClientNotifier.Notify(new MissionChangeEvent
            {
                ActionType = ActionTypeEnum.Delete,
                MissionIds = new List<Guid> { currentEvent.Key!.Value }
            });
        }

        /// <summary>
        /// The contract here is the share form itself, not wrapped in an update contract, and it
        /// goes to the Update overload that takes no DateModified.
        /// </summary>
        private async Task HandleIntialShareSettings(BaseSynchronizationEvent currentEvent)
        {
            MissionShareFormInputContract x = JsonHelper.ToSpecifiedType<MissionShareFormInputContract>(currentEvent.Contract);
            await _missionShareService.Update(x);
        }

        /// <summary>
        /// The first argument selects the alarm action and the event supplies the mission id. Set
        /// actions deserialize the contract into the alarm-specific type; revoke actions need only
        /// MissionId. A type outside the six alarm values does nothing, and true is returned in
        /// every case that does not throw.
        /// </summary>
        private async Task<bool> HandelCrisisAlarm(SynchronizationEventType missionSetCrisisAlarm, BaseMissionSynchronizationEvent? synchronizationEvent)
        {
            switch (missionSetCrisisAlarm)
            {
                case SynchronizationEventType.Mission_SetCrisisAlarm:
                    await _mapAlarmService.SetCrisisAlarm(JsonHelper.ToSpecifiedType<SetCrisisAlarmContract>(synchronizationEvent.Contract), synchronizationEvent.MissionId);
                    break;
                case SynchronizationEventType.Mission_SetBriefingAlarm:
                    await _mapAlarmService.SetBriefingAlarm(JsonHelper.ToSpecifiedType<SetBriefingAlarmContract>(synchronizationEvent.Contract), synchronizationEvent.MissionId);
                    break;
                case SynchronizationEventType.Mission_SetPressConferenceAlarm:
                    await _mapAlarmService.SetPressConferenceAlarm(JsonHelper.ToSpecifiedType<SetPressConferenceAlarmContract>(synchronizationEvent.Contract), synchronizationEvent.MissionId);
                    break;
                case SynchronizationEventType.Mission_RevokePressConferenceAlarm:
                    await _mapAlarmService.RevokePressConferenceAlarm(synchronizationEvent.MissionId);
                    break;
                case SynchronizationEventType.Mission_RevokeCrisisAlarm:
                    await _mapAlarmService.RevokeCrisisAlarm(synchronizationEvent.MissionId);
                    break;
                case SynchronizationEventType.Mission_RevokeBriefingAlarm:
                    await _mapAlarmService.RevokeBriefingAlarm(synchronizationEvent.MissionId);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Static with one slot, so it is shared by every instance of this handler in the process.
        /// Only one of initial create, create or multiple permanent delete can run at a time.
        /// SemaphoreSlim is not reentrant, so calling one of these from inside another while the
        /// slot is held would wait forever.
        /// </summary>
        private static readonly SemaphoreSlim missionCreateSemaphoreObject = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Resolves an event the same way HandleEvent handles it, but reports through the bool
        /// whether the type was covered. Mission_PermanentlyDelete and Mission_Intial_ShareSettings
        /// have no case here and reach the default false, even though HandleEvent processes them.
        /// </summary>
        public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
        {
            using (_synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                // The base resolution runs first and its result is ignored; the value returned
                // comes only from the switch below.
                await base.ResolveEvent(currentEvent);
                switch (currentEvent.EventType)
                {
                    case SynchronizationEventType.Mission_SetCrisisAlarm:
                        return await HandelCrisisAlarm(SynchronizationEventType.Mission_SetCrisisAlarm, currentEvent as BaseMissionSynchronizationEvent);
                    case SynchronizationEventType.Mission_SetBriefingAlarm:
                        return await HandelCrisisAlarm(SynchronizationEventType.Mission_SetBriefingAlarm, currentEvent as BaseMissionSynchronizationEvent);
                    case SynchronizationEventType.Mission_Multiple_PermanentlyDelete:
                        // This case takes the shared semaphore and deletes the listed ids, like
                        // the handle path, but sends no client notification.
                        return await ResolveMissionMultiplePermanentlyDelete(currentEvent);
                    case SynchronizationEventType.Mission_SetPressConferenceAlarm:
                        return await HandelCrisisAlarm(SynchronizationEventType.Mission_SetPressConferenceAlarm, currentEvent as BaseMissionSynchronizationEvent);
                    case SynchronizationEventType.Mission_RevokePressConferenceAlarm:
                        return await HandelCrisisAlarm(SynchronizationEventType.Mission_RevokePressConferenceAlarm, currentEvent as BaseMissionSynchronizationEvent);
                    case SynchronizationEventType.Mission_API_Edit:
                        // The API edit helper already returns bool, so it serves both HandleEvent
                        // and this method.
                        return await HandleMissionAPIUpdate(currentEvent);
                    case SynchronizationEventType.Mission_RevokeCrisisAlarm:
                        return await HandelCrisisAlarm(SynchronizationEventType.Mission_RevokeCrisisAlarm, currentEvent as BaseMissionSynchronizationEvent);
                    case SynchronizationEventType.Mission_RevokeBriefingAlarm:
                        return await HandelCrisisAlarm(SynchronizationEventType.Mission_RevokeBriefingAlarm, currentEvent as BaseMissionSynchronizationEvent);
                    case SynchronizationEventType.Mission_Intial_Create:
                        return await ResolveIntialMissionCreate(currentEvent);
                    case SynchronizationEventType.Mission_Create:
                        return await ResolveMissionCreate(currentEvent);
                    case SynchronizationEventType.Mission_Multiple_Create:
                        return await ResolveMissionMultipleCreate(currentEvent);
                    case SynchronizationEventType.Mission_Delete:
                        return await ResolveMissionDelete(currentEvent);
                    case SynchronizationEventType.Mission_UnDelete:
                        return await ResolveMissionUnDelete(currentEvent);
                    case SynchronizationEventType.Mission_UpdateGlobalNumber:
                        return await ResolveMissionUpdateGlobalNumber(currentEvent);
                    case SynchronizationEventType.Mission_Edit:
                        // For these single operations the second argument selects the date the
                        // base helper receives from the contract. For Mission_Edit that is the
                        // wrapper's DateModified.
                        return await ResolveSingleOperation(currentEvent, (BaseSynchronizationUpdateContract<MissionInformationFormInputContract> a) => a.DateModified, async delegate (BaseSynchronizationUpdateContract<MissionInformationFormInputContract> contract)
                        {
                            await _missionInformationService.Edit(contract.Contract, contract.DateModified);
                        });
                    case SynchronizationEventType.Mission_Lock:
                        return await ResolveMissionLock(currentEvent);
                    case SynchronizationEventType.Mission_Unlock:
                        return await ResolveMissionUnlock(currentEvent);
                    case SynchronizationEventType.Mission_Els_Takeover:
                        // For a takeover the date taken from the contract is TakeoverDate, not a
                        // modification date.
                        return await ResolveSingleOperation(currentEvent, (MissionTakeoverContract a) => a.TakeoverDate, async delegate (MissionTakeoverContract contract)
                        {
                            await HandleMissionTakeover(contract);
                        });
                    case SynchronizationEventType.MissionEnterToElsOperation:
                        return await ResolveSingleOperation(currentEvent, (BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract> a) => a.DateModified, async delegate (BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract> contract)
                        {
                            await _missionService.AssignMissionToCurrentUserDepartment(contract.Contract.MissionId, contract.DateModified);
                        });
                    case SynchronizationEventType.Mission_Update_Sharing_Settings:
                        return await ResolveMissionShareUpdate(currentEvent);
                    case SynchronizationEventType.Mission_Update_Main_Department:
                        return await ResolveChangeMainDepartment(currentEvent);
                    case SynchronizationEventType.Mission_Organogram_Template_Use:
                        return await ResolveMissionUseOrganogramTemplate(currentEvent);
                    case SynchronizationEventType.MissionEquipmentInitialRange:
                        // Initial equipment uses the create wrapper's DateCreated as its date.
                        return await ResolveSingleOperation<BaseSynchronizationCreateContract<AddInitialMissionEquipmentContract>>(
                            currentEvent,
                            a => a.DateCreated,
                            async contract => await _missionEquipmentService.AddEquipmentWithResources(contract.Contract),
                            shouldCheckExistence: false);

                    case SynchronizationEventType.Mission_SpecialEquipment_Edit:
                        return await ResolveSingleOperation<AddEditMissionEquipmentContract>(
                            currentEvent,
                            a => DateTime.UtcNow,
                            async contract => await _missionEquipmentService.Edit(contract, currentEvent.Key!.Value),
                            shouldCheckExistence: false);

                    case SynchronizationEventType.Mission_SpecialEquipment_Delete:
                        return await ResolveSingleOperation<BaseSynchronizationDeleteContract>(
                            currentEvent,
                            a => DateTime.UtcNow,
                            async contract => await _missionEquipmentService.Delete(currentEvent.Key!.Value),
                            shouldCheckExistence: false);

                    // The simulation and timer helpers return bool, so the same calls serve both
                    // entry points. They return true even when nothing was changed.
                    case SynchronizationEventType.Mission_SimulationEntity_Add:
                        return await HandleSimulationEntityAdd(currentEvent.Contract, currentEvent.Key);
                    case SynchronizationEventType.Mission_SimulationMessageAttachments_Add:
                        return await HandleSimulationMessageAttachmentsAdd(currentEvent.Contract, currentEvent.Key);
                    case SynchronizationEventType.Mission_SimulationMessageAttachments_Delete:
                        return await HandleSimulationMessageAttachmentsDelete(currentEvent.Contract, currentEvent.SiteId!.Value);
                    case SynchronizationEventType.Mission_SimulationEntity_Edit:
                        return await HandleSimulationEntityEdit(currentEvent.Contract, currentEvent.Key);
                    case SynchronizationEventType.Mission_SimulationEntity_Delete:
                        return await HandleSimulationEntityDelete(currentEvent.Contract, currentEvent.Key);
                    case SynchronizationEventType.Mission_Simulation_TimerStart:
                        return await HandleTimerStart(currentEvent.Contract);
                    case SynchronizationEventType.Mission_Simulation_TimerPause:
                        return await HandleTimerPause(currentEvent.Contract);
                    case SynchronizationEventType.Mission_Simulation_TimerJump:
                        return await HandleTimerJump(currentEvent.Contract);
                    default:
                        // Any event type not listed above, including ones HandleEvent processes,
                        // resolves to false.
                        return false;
                }
            }
        }

        /// <summary>
        /// Deletes simulation entities in bulk by id, with the entity type taken from the contract.
        /// The key argument is not used.
        /// </summary>
        private async Task<bool> HandleSimulationEntityDelete(object currentEventContract, Guid? key)
        {
            // The context from the provider is taken over by the await using below, so it is
            // disposed asynchronously when the method exits, normal or not.
            var useContext = _dataContextProvider.Get();
            await using var dbContext = useContext;
            SyncSimulationEntityContract<ListIdsContract> contract = JsonHelper.ToSpecifiedType<SyncSimulationEntityContract<ListIdsContract>>(currentEventContract);
            // Only Weather, Message, Event and Information are deleted. A Timer or any other type
            // matches no case, deletes nothing, and still returns true.
            switch (contract.SimulationEntityType)
            {
                case SyncSimulationItemTypeEnum.Weather:
                    // ExecuteDeleteAsync issues one DELETE in the database without loading or
                    // tracking entities and without SaveChanges. Ids.Contains turns into an IN
                    // list, so an empty Ids list deletes no rows.
                    await dbContext.SimulationWeather.Where((SimulationWeather n) => contract.Contract.Ids.Contains(n.Id)).ExecuteDeleteAsync();
                    break;
                case SyncSimulationItemTypeEnum.Message:
                    await dbContext.SimulationMessages.Where((SimulationMessage n) => contract.Contract.Ids.Contains(n.Id)).ExecuteDeleteAsync();
                    break;
                case SyncSimulationItemTypeEnum.Event:
                    await dbContext.SimulationEvents.Where((SimulationEvent n) => contract.Contract.Ids.Contains(n.Id)).ExecuteDeleteAsync();
                    break;
                case SyncSimulationItemTypeEnum.Information:
                    await dbContext.SimulationInformation.Where((SimulationInformation n) => contract.Contract.Ids.Contains(n.Id)).ExecuteDeleteAsync();
                    break;
            }

            return true;
        }

        /// <summary>
        /// Updates an existing simulation entity whose id is the event Key. The inner payload is
        /// deserialized twice: first as object inside the wrapper, then as the concrete entity type
        /// chosen by SimulationEntityType.
        /// </summary>
        private async Task<bool> HandleSimulationEntityEdit(object currentEventContract, Guid? key)
        {
            // Without a key there is no entity to address, so the event counts as resolved with no
            // change.
            if (key is null)
                return true;

            BaseSynchronizationUpdateContract<SyncSimulationEntityContract<object>> contract =
                JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<SyncSimulationEntityContract<object>>>(currentEventContract);
            switch (contract.Contract.SimulationEntityType)
            {
                case SyncSimulationItemTypeEnum.Timer:
                    // An edit for an id that is not stored is skipped rather than turned into an
                    // insert. So if the add has not arrived yet, this edit is lost without error.
                    if (_timerRepository.Any((SimulationTimer m) => m.Id == key))
                    {
                        var timer = JsonHelper.ToSpecifiedType<SimulationTimer>(contract.Contract.Contract);
                        // The Key overwrites whatever Id the payload carried, so the stored row is
                        // always the one named by the event.
                        timer.Id = key.Value;
                        await _timerRepository.UpdateAsync(timer);
                    }

                    break;
                case SyncSimulationItemTypeEnum.Weather:
                    if (_weatherRepository.Any((SimulationWeather m) => m.Id == key))
                    {
                        var weather = JsonHelper.ToSpecifiedType<SimulationWeather>(contract.Contract.Contract);
                        weather.Id = key.Value;
                        await _weatherRepository.UpdateAsync(weather);
                    }

                    break;
                case SyncSimulationItemTypeEnum.Message:
                    if (_messageRepository.Any((SimulationMessage m) => m.Id == key))
                    {
                        var message = JsonHelper.ToSpecifiedType<SimulationMessage>(contract.Contract.Contract);
                        message.Id = key.Value;
                        await _messageRepository.UpdateAsync(message);
                    }

                    break;
                case SyncSimulationItemTypeEnum.Event:
                    if (_eventsRepository.Any((SimulationEvent m) => m.Id == key))
                    {
                        var simulationEvent = JsonHelper.ToSpecifiedType<SimulationEvent>(contract.Contract.Contract);
                        simulationEvent.Id = key.Value;
                        await _eventsRepository.UpdateAsync(simulationEvent);
                    }

                    break;
                case SyncSimulationItemTypeEnum.Information:
                    if (_infosRepository.Any((SimulationInformation m) => m.Id == key))
                    {
                        var information = JsonHelper.ToSpecifiedType<SimulationInformation>(contract.Contract.Contract);
                        information.Id = key.Value;
                        await _infosRepository.UpdateAsync(information);
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        /// Passes the whole attachment list from the delete wrapper, together with the event's site
        /// id, to the attachment service, and always reports true.
        /// </summary>
        private async Task<bool> HandleSimulationMessageAttachmentsDelete(object currentEventContract, Guid siteId)
        {
            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationDeleteGenericContract<List<SimulationMessageAttachmentContract>>>(currentEventContract);
            await _simulationMessageAttachmentService.Delete(contract.Contract, siteId);
            return true;
        }

        /// <summary>
        /// A null key resolves as true without adding. Otherwise the contract goes unchanged to
        /// AddFromEvent, and the key itself is not used further.
        /// </summary>
        private async Task<bool> HandleSimulationMessageAttachmentsAdd(object currentEventContract, Guid? key)
        {
            if (key is null)
                return true;

            var contract = JsonHelper.ToSpecifiedType<SimulationMessageAttachmentsContract>(currentEventContract);
            await _simulationMessageAttachmentService.AddFromEvent(contract);
            return true;
        }

        /// <summary>
        /// Adds a simulation entity under the event Key, mirroring the edit handler but with the
        /// existence test inverted. Replaying the same add finds the id and adds nothing, so it is
        /// idempotent per key.
        /// </summary>
        private async Task<bool> HandleSimulationEntityAdd(object currentEventContract, Guid? key)
        {
            if (key is null)
                return true;

            BaseSynchronizationCreateContract<SyncSimulationEntityContract<object>> contract =
                JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<SyncSimulationEntityContract<object>>>(currentEventContract);
            switch (contract.Contract.SimulationEntityType)
            {
                case SyncSimulationItemTypeEnum.Timer:
                    // Only an id not already present is added. For example, a second Timer add
                    // with the same key skips the insert and still returns true.
                    if (!_timerRepository.Any((SimulationTimer m) => m.Id == key))
                    {
                        var timer = JsonHelper.ToSpecifiedType<SimulationTimer>(contract.Contract.Contract);
                        // The Key is set as the new entity's id, so every peer stores the entity
                        // under the same id whatever the payload carried.
                        timer.Id = key.Value;
                        await _timerRepository.AddAsync(timer);
                    }

                    break;
                case SyncSimulationItemTypeEnum.Weather:
                    if (!_weatherRepository.Any((SimulationWeather m) => m.Id == key))
                    {
                        var weather = JsonHelper.ToSpecifiedType<SimulationWeather>(contract.Contract.Contract);
                        weather.Id = key.Value;
                        await _weatherRepository.AddAsync(weather);
                    }

                    break;
                case SyncSimulationItemTypeEnum.Message:
                    if (!_messageRepository.Any((SimulationMessage m) => m.Id == key))
                    {
                        var message = JsonHelper.ToSpecifiedType<SimulationMessage>(contract.Contract.Contract);
                        message.Id = key.Value;
                        await _messageRepository.AddAsync(message);
                    }

                    break;
                case SyncSimulationItemTypeEnum.Event:
                    if (!_eventsRepository.Any((SimulationEvent m) => m.Id == key))
                    {
                        var simulationEvent = JsonHelper.ToSpecifiedType<SimulationEvent>(contract.Contract.Contract);
                        simulationEvent.Id = key.Value;
                        await _eventsRepository.AddAsync(simulationEvent);
                    }

                    break;
                case SyncSimulationItemTypeEnum.Information:
                    if (!_infosRepository.Any((SimulationInformation m) => m.Id == key))
                    {
                        // Information follows the same rule as the other types. A type that is not
                        // listed, for example one with no case, adds nothing and returns true.
                        var information = JsonHelper.ToSpecifiedType<SimulationInformation>(contract.Contract.Contract);
                        information.Id = key.Value;
                        await _infosRepository.AddAsync(information);
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        /// Jump, pause and start all read TimerEventDateTime and MissionId from the same contract
        /// type. They differ only in which timer service method receives those two values.
        /// </summary>
        private async Task<bool> HandleTimerJump(object currentEventContract)
        {
            var contract = JsonHelper.ToSpecifiedType<SimulationTimerEventContract>(currentEventContract);
            await _simulationTimerService.JumpTo(contract.TimerEventDateTime, contract.MissionId);
            return true;
        }

        private async Task<bool> HandleTimerPause(object currentEventContract)
        {
            var contract = JsonHelper.ToSpecifiedType<SimulationTimerEventContract>(currentEventContract);
            await _simulationTimerService.Pause(contract.TimerEventDateTime, contract.MissionId);
            return true;
        }

        private async Task<bool> HandleTimerStart(object currentEventContract)
        {
            var contract = JsonHelper.ToSpecifiedType<SimulationTimerEventContract>(currentEventContract);
            await _simulationTimerService.Start(contract.TimerEventDateTime, contract.MissionId);
            return true;
        }

        /// <summary>
        /// Unlock and lock below match the inline HandleEvent cases. Each passes the inner mission
        /// id and the wrapper's DateModified and always reports true.
        /// </summary>
        private async Task<bool> ResolveMissionUnlock(BaseSynchronizationEvent currentEvent)
        {
            var missionUnlockContract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract>>(currentEvent.Contract);
            await _missionService.UnlockSingle(missionUnlockContract.Contract.MissionId, missionUnlockContract.DateModified);
            return true;
        }

        private async Task<bool> ResolveMissionLock(BaseSynchronizationEvent currentEvent)
        {
            var missionLockContract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<SingleMissionOperationSynchronizationContract>>(currentEvent.Contract);
            await _missionService.LockSingle(missionLockContract.Contract.MissionId, missionLockContract.DateModified);
            return true;
        }

        /// <summary>
        /// Adds only the bool result to the undelete handler. The handler's missing-key exception
        /// propagates to the caller.
        /// </summary>
        private async Task<bool> ResolveMissionUnDelete(BaseSynchronizationEvent currentEvent)
        {
            await HandleMissionUnDelete(currentEvent);
            return true;
        }

        /// <summary>
        /// Applies a main department change only when the mission addressed by the event Key exists
        /// locally. A missing mission still resolves as true, so the event is treated as done
        /// rather than retried by this method.
        /// </summary>
        private async Task<bool> ResolveChangeMainDepartment(BaseSynchronizationEvent currentEvent)
        {
            if (await _missionService.CheckIfMissionExist(currentEvent.Key!.Value))
            {
                // The contract is deserialized only after the existence check, so an event for an
                // absent mission is never parsed.
                var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<ChangeDepartmentContract>>(currentEvent.Contract);
                await _missionShareService.ChangeMainDepartment(contract.Contract, contract.DateModified);
            }
            return true;
        }

        /// <summary>
        /// Deserializes the share form inside an update wrapper and passes its DateModified along,
        /// unlike the initial share settings path, which has no date.
        /// </summary>
        private async Task<bool> ResolveMissionShareUpdate(BaseSynchronizationEvent currentEvent)
        {
            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationUpdateContract<MissionShareFormInputContract>>(currentEvent.Contract!);
            await _missionShareService.Update(contract.Contract, contract.DateModified);
            return true;
        }

        /// <summary>
        /// Creates a mission under the event Key unless it already exists. The check and the add
        /// happen inside the shared semaphore, so two concurrent creates for the same key cannot
        /// both pass the check.
        /// </summary>
        private async Task HandleMissionCreate(BaseSynchronizationEvent currentEvent)
        {
            // Waiting comes before the try, so Release in finally runs only after the slot was
            // actually taken.
            await missionCreateSemaphoreObject.WaitAsync();
            try
            {
                if (!await _missionService.CheckIfMissionExist(currentEvent.Key!.Value))
                {
                    var missionCreateContract = JsonHelper.ToSpecifiedType<AddSingleMissionSynchronizationContract>(currentEvent.Contract);
                    // The DTO id is forced to the event Key, so the local mission gets the same id
                    // as the event rather than one generated or carried in the payload.
                    missionCreateContract.MissionDto.Id = currentEvent.Key;
                    await _missionService.AddFromEvent(missionCreateContract);
                }
            }
            finally
            {
                // Releasing in finally keeps a failed create from holding the only slot, which
                // would otherwise block every later create and bulk delete.
                missionCreateSemaphoreObject.Release();
            }
        }

        /// <summary>
        /// Same bulk delete as the handle variant, under the same semaphore, but returns true. The
        /// return inside try still passes through finally, so the slot is released.
        /// </summary>
        private async Task<bool> ResolveMissionMultiplePermanentlyDelete(BaseSynchronizationEvent currentEvent)
        {
            await missionCreateSemaphoreObject.WaitAsync();
            try
            {
                var missionMultiplePermanentlyDeleteContract = JsonHelper.ToSpecifiedType<ListIdsContract>(currentEvent.Contract);
                await _missionService.PermanentlyDeleteMany(missionMultiplePermanentlyDeleteContract);

                return true;
            }
            finally
            {
                missionCreateSemaphoreObject.Release();
            }
        }

        /// <summary>
        /// Deletes the missions in the ListIdsContract carried by the event. The contract comes
        /// from the event, not the Key, and the semaphore serializes it with creation.
        /// </summary>
        private async Task HandleMissionMultiplePermanentlyDelete(BaseSynchronizationEvent currentEvent)
        {
            await missionCreateSemaphoreObject.WaitAsync();
            try
            {
                var missionMultiplePermanentlyDeleteContract = JsonHelper.ToSpecifiedType<ListIdsContract>(currentEvent.Contract);
                await _missionService.PermanentlyDeleteMany(missionMultiplePermanentlyDeleteContract);
            }
            finally
            {
                missionCreateSemaphoreObject.Release();
            }
        }

        /// <summary>
        /// Either creates the mission or, if it already exists, only updates its global number.
        /// Both branches hold the shared semaphore.
        /// </summary>
        private async Task HandleIntialMissionCreate(BaseSynchronizationEvent currentEvent)
        {
            await missionCreateSemaphoreObject.WaitAsync();
            try
            {
                // The contract is deserialized before the existence check because both branches
                // need it.
                var missionIntialCreateContract = JsonHelper.ToSpecifiedType<AddEditIntialMissionContract>(currentEvent.Contract);
                // The Key is dereferenced here first, so a null Key throws before either branch.
                // That is why the later Key.Value needs no further check.
                if (!await _missionService.CheckIfMissionExist(currentEvent.Key!.Value))
                    await _missionService.AddFromEvent(missionIntialCreateContract);
                else if (missionIntialCreateContract.GlobalYearId != null)
                {
                    var updatecontract = new UpdateMissionGlobalNumberSynchronizationContract
                    {
                        UpdatedGlobalNumber = missionIntialCreateContract.GlobalYearId.Value
                    };
                    await _missionService.UpdateGlobalMissionNumber(currentEvent.Key.Value, updatecontract);
                }
            }
            finally
            {
                missionCreateSemaphoreObject.Release();
            }
        }

        /// <summary>
        /// Adds a batch of missions from one event, outside the semaphore used by single creation.
        /// </summary>
        private async Task HandleMultipleMissionCreate(BaseSynchronizationEvent currentEvent)
        {
            // Only the mission named by the event Key is checked. If it exists, the whole batch is
            // skipped, including any missions in the contract that are not stored yet.
            if (!await _missionService.CheckIfMissionExist(currentEvent.Key!.Value))
            {
                var missionMultipleCreateContract = JsonHelper.ToSpecifiedType<AddMultipleMissionSynchronizationContract>(currentEvent.Contract);
                await _missionService.AddMultipleFromEvent(missionMultipleCreateContract);
            }
        }

        /// <summary>
        /// Marks a mission as taken over and flags related missions. Nothing at all is changed if
        /// the mission has been taken over already, which makes a repeated takeover event a no-op.
        /// </summary>
        private async Task HandleMissionTakeover(MissionTakeoverContract missionTakeoverContract)
        {
            // A takeover for an unknown mission fails with a plain Exception rather than
            // SynchronizationException, so callers that catch only the latter will not handle it.
            if (!await _missionService.CheckIfMissionExist(missionTakeoverContract.MissionId))
                throw new Exception("Mission not Exsists: " + missionTakeoverContract.MissionId);

            if (!await _elsMissionService.CheckIfMissionIsTakeovered(missionTakeoverContract.MissionId))
            {
                // The mission is loaded again to be modified, because the existence check above
                // returns only a bool.
                Mission elsMission = await entityRepository.GetSingleOrDefaultAsync((Mission a) => a.Id == missionTakeoverContract.MissionId);
                if (elsMission != null)
                {
                    elsMission.MissionCategory = MissionCategoryEnum.Els;
                    elsMission.TakeoverDate = missionTakeoverContract.TakeoverDate;
                    elsMission.CreatorUserId = missionTakeoverContract.CreatorUserId;
                    elsMission.CreatorDepartmentId = missionTakeoverContract.CreatorDepartmentId;
                    // The map position is rebuilt from the mission's own current longitude,
                    // latitude and address, so it is set through SetMapPosition without changing
                    // its coordinates.
                    elsMission.SetMapPosition(new GeoLocation(elsMission.MapLongitude, elsMission.MapLatitude, elsMission.MapAddress));
                    await entityRepository.UpdateAsync(elsMission);
                    // The single updated mission is passed in a one-item list, and the takeover
                    // mission id is given for both id arguments.
                    await _elsMissionService.SetIsTakenoverForElsMissions(new List<Mission> { elsMission }, missionTakeoverContract.MissionId, missionTakeoverContract.MissionId);
                    // The main department is changed only when the contract names a station. This
                    // overload takes no date.
                    if (missionTakeoverContract.MainDepartmentStationId.HasValue)
                        await _missionShareService.ChangeMainDepartment(new ChangeDepartmentContract
                        {
                            MissionId = missionTakeoverContract.MissionId,
                            NewDepartmentStationId = missionTakeoverContract.MainDepartmentStationId.Value
                        });
                }

                // Related missions are flagged even when the main mission was not found by the
                // load above, as this block sits outside that null check. A null or empty
                // MissionIds list skips it.
                if (missionTakeoverContract.MissionIds != null && missionTakeoverContract.MissionIds.Count > 0)
                {
                    // Contains over MissionIds becomes an IN query. Ids that match no stored
                    // mission are dropped from the list that gets flagged.
                    var missions = await entityRepository.GetMany((Mission m) => missionTakeoverContract.MissionIds.Contains(m.Id)).ToListAsync();
                    foreach (var mission in missions)
                    {
                        // Each loaded mission is flagged in memory, then all are saved in one
                        // range update before the takeover service sees the list.
                        mission.IsElsTakenover = true;
                    }

                    await entityRepository.UpdateRangeAsync(missions);
                    await _elsMissionService.SetIsTakenoverForElsMissions(missions, missionTakeoverContract.MissionId, missionTakeoverContract.MissionId);
                }
            }
        }

        /// <summary>
        /// Soft-deletes the mission named by the Key, which is required. The delete date comes from
        /// the optional contract and is null when no contract was sent.
        /// </summary>
        private async Task HandleMissionDelete(BaseSynchronizationEvent currentEvent)
        {
            if (!currentEvent.Key.HasValue)
                throw new SynchronizationException("Event EventType must have key defined");

            var deleteDate = TryGetMissionContractDeleteDate(currentEvent);
            await _missionService.DeleteSingle(currentEvent.Key.Value, deleteDate);
        }

        /// <summary>
        /// The Key must be present, yet the existence check and the edit use the Id inside the REST
        /// contract, not the Key. An edit for an absent mission is skipped and still reports true.
        /// </summary>
        private async Task<bool> HandleMissionAPIUpdate(BaseSynchronizationEvent currentEvent)
        {
            if (!currentEvent.Key.HasValue)
                throw new SynchronizationException("Event EventType must have key defined");

            var missionApiUpdateContract = JsonHelper.ToSpecifiedType<MissionRestApiContract>(currentEvent.Contract!);
            if (await _missionService.CheckIfMissionExist(missionApiUpdateContract.Id)) await _missionService.EditMission(missionApiUpdateContract);

            return true;
        }

        /// <summary>
        /// Returns null for an event without a contract. Otherwise it reads the contract as a
        /// delete contract and returns its DateDeleted, which may itself be null.
        /// </summary>
        private DateTime? TryGetMissionContractDeleteDate(BaseSynchronizationEvent currentEvent)
        {
            if (currentEvent.Contract is null)
                return null;

            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationDeleteContract>(currentEvent.Contract);
            return contract.DateDeleted;
        }

        /// <summary>
        /// Sets the global mission number of the mission named by the required Key, using the
        /// number from the contract.
        /// </summary>
        private async Task HandleMissionUpdateGlobalNumber(BaseSynchronizationEvent currentEvent)
        {
            if (!currentEvent.Key.HasValue)
                throw new SynchronizationException("Event EventType must have key defined");

            var contract = JsonHelper.ToSpecifiedType<UpdateMissionGlobalNumberSynchronizationContract>(currentEvent.Contract);
            await _missionService.UpdateGlobalMissionNumber(currentEvent.Key.Value, contract);
        }

        /// <summary>
        /// Adds an organogram template mission unless one with the contract's id exists, so
        /// replaying the event adds nothing. The contract Id is nullable, and Id.Value throws
        /// InvalidOperationException when it is missing.
        /// </summary>
        private async Task HandleMissionUseOrganogramTemplate(BaseSynchronizationEvent currentEvent)
        {
            var contract = JsonHelper.ToSpecifiedType<BaseSynchronizationCreateContract<AddOrganogramTemplateMissionContract>>(currentEvent.Contract);
            if (!await _missionService.CheckIfOrganogramTemplateMissionExists(contract.Contract.Id.Value))
                await _missionService.AddOrganogramTemplateMission(contract.Contract);
        }

        /// <summary>
        /// The resolve wrappers below each await their handler and return true. Exceptions from the
        /// handler propagate instead of being turned into false.
        /// </summary>
        private async Task<bool> ResolveMissionUseOrganogramTemplate(BaseSynchronizationEvent currentEvent)
        {
            await HandleMissionUseOrganogramTemplate(currentEvent);
            return true;
        }

        private async Task<bool> ResolveMissionUpdateGlobalNumber(BaseSynchronizationEvent currentEvent)
        {
            await HandleMissionUpdateGlobalNumber(currentEvent);
            return true;
        }

        /// <summary>
        /// Goes through HandleMissionCreate and so takes the shared semaphore. Do not call it from
        /// code that already holds that semaphore.
        /// </summary>
        private async Task<bool> ResolveMissionCreate(BaseSynchronizationEvent currentEvent)
        {
            await HandleMissionCreate(currentEvent);
            return true;
        }

        private async Task<bool> ResolveIntialMissionCreate(BaseSynchronizationEvent currentEvent)
        {
            await HandleIntialMissionCreate(currentEvent);
            return true;
        }

        private async Task<bool> ResolveMissionMultipleCreate(BaseSynchronizationEvent currentEvent)
        {
            await HandleMultipleMissionCreate(currentEvent);
            return true;
        }

        private async Task<bool> ResolveMissionDelete(BaseSynchronizationEvent currentEvent)
        {
            await HandleMissionDelete(currentEvent);
            return true;
        }
    }
}
