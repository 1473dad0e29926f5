/*
 * Applies session synchronization events from other nodes to this node's user sessions, open roles
 * and missions, map sessions, and map streaming and overtaking requests. HandleEvent and
 * ResolveEvent both open a handler scope, run the base handling, and then pass the event to one
 * private handler chosen by its event type. Six of the seven handlers convert the payload to its
 * own contract type and return early when the event carries this node's client name. They then
 * apply the change through the matching service and, when this node is Master, re-emit the event
 * to all clients on the session exchange. The user-session update handler works differently: it
 * replies to the sending client with this node's full session and map-session dictionaries.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using Contracts.Maps;
using Contracts.Security;
using DomainServices.Contracts.Administration;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Interfaces.Symbols;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using DomainServices.Services.Administration.SpecialEquipments;
using DomainServices.Services.Maps.Access;
using DomainServices.Services.Synchronization.Helpers;
using DomainServices.Services.Synchronization.Internal.Events;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common;
using Common.Enums;
using Enums;


namespace DomainServices.Services.Synchronization.Handlers
{
    /// <summary>
    /// معالج ایونت سشن
    /// </summary>
    public class SessionSynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
    {
        #region fields

        /// <summary>
        /// Used only on the Master, to record a client's last notification date when that client
        /// reports an added or updated session.
        /// </summary>
        private readonly ISynchronizationMasterClientsManager synchronizationMasterClientsManager;
        private readonly IMapStreamingRequestService mapStreamingRequestService;
        private readonly IMapOvertakingRequestService mapOvertakingRequestService;
        private readonly IMapSessionManager mapSessionManagr;
        /// <summary>
        /// Used only for the Master's re-emit of each handled event.
        /// </summary>
        private readonly IEventEmitter eventPublisher;
        /// <summary>
        /// Read and written only on the Master, to store the version number that a client reports
        /// in a user-session update.
        /// </summary>
        private readonly IRepository<SynchronizationMasterClient> clientrepository;
        private readonly IUserSessionManager userSessionManager;
        private readonly IOpenRolesAndMissionsManager openRolesAndMissionsManager;
        private readonly IUserSessionChangeClientNotifier userSessionChangeClientNotifier;
        private readonly ISecurityClientNotifier securityClientNotifier;
        /// <summary>
        /// Gives both this node's client name, which is used to drop its own echoed events, and its
        /// synchronization role, which decides whether an event is re-emitted.
        /// </summary>
        private readonly ISynchronizationSettingsService synchronizationSettingsService;
        /// <summary>
        /// Each public entry point opens one scope from this provider, and that scope covers the
        /// whole handling of an event.
        /// </summary>
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        #endregion

        #region ctor

        /// <summary>
        /// Makes no calls and checks nothing for null, so a missing service only fails when a
        /// handler first uses it.
        /// </summary>
        public SessionSynchronizationEventHandler(ISynchronizationMasterClientsManager synchronizationMasterClientsManager,
            IMapStreamingRequestService mapStreamingRequestService,
            ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice,
            IMapOvertakingRequestService mapOvertakingRequestService,
            IMapSessionManager mapSessionManagr,
            IEventEmitter eventPublisher,
            IRepository<SynchronizationMasterClient> clientrepository,
            IUserSessionManager userSessionManager,
            IOpenRolesAndMissionsManager openRolesAndMissionsManager,
            IUserSessionChangeClientNotifier userSessionChangeClientNotifier,
            ISecurityClientNotifier securityClientNotifier,
            ISynchronizationSettingsService synchronizationSettingsService,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        {
            this.synchronizationMasterClientsManager = synchronizationMasterClientsManager;
            this.mapStreamingRequestService = mapStreamingRequestService;
            this.mapOvertakingRequestService = mapOvertakingRequestService;
            this.mapSessionManagr = mapSessionManagr;
            this.eventPublisher = eventPublisher;
            this.clientrepository = clientrepository;
            this.userSessionManager = userSessionManager;
            this.openRolesAndMissionsManager = openRolesAndMissionsManager;
            this.userSessionChangeClientNotifier = userSessionChangeClientNotifier;
            this.securityClientNotifier = securityClientNotifier;
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        }

        #endregion
        #region properties

        /// <summary>
        /// Always Session, so the category this handler reports never changes between calls.
        /// </summary>
        public override SynchronizationEventCategory EventCategory
        {
            get { return SynchronizationEventCategory.Session; }
        }

        #endregion

        #region methods

        /// <summary>
        /// رخداد جدید سشن
        /// </summary>
        /// <param name="currentEvent">رخداد جدید</param>
        public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
        {
            // The using declaration keeps the scope open until the method returns, so the base
            // handling and the awaited handler below both run inside it.
            using var _ = synchronizationHandlerScopeProvider.Begin();
            // Base processing runs first, before any type-specific handler changes session state.
            await base.HandleEvent(currentEvent);
            // Event types not listed here get only the base handling and nothing more.
            switch (currentEvent.EventType)
            {
                case SynchronizationEventType.Session_UserSession_Update:
                    await HandleUserSessionUpdate(currentEvent);

                    break;
                case SynchronizationEventType.Session_UserSession_Changed:
                    await HandleUserSessionChange(currentEvent);

                    break;
                case SynchronizationEventType.Session_UserRoleReadiness_Changed:
                    await UserRoleReadinessChanged(currentEvent);

                    break;
                case SynchronizationEventType.Session_UserRolePermission_Changed:
                    await HandleUserRolePermissionChanged(currentEvent);

                    break;
                case SynchronizationEventType.Session_MapSession_Changed:
                    await HandleMapSessionChanged(currentEvent);
                    break;
                case SynchronizationEventType.Session_MapOvertakingService:
                    await HandleMapOvertakingServiceEvent(currentEvent);
                    break;
                case SynchronizationEventType.Session_MapStreamingService:
                    await HandleMapStreamingServiceEvent(currentEvent);
                    break;
            }
        }

        private async Task HandleMapStreamingServiceEvent(BaseSynchronizationEvent currentEvent)
        {
            // The payload is converted before anything else, because both the origin check and the
            // switch read its fields.
            var contract = currentEvent.Contract.ToSpecifiedType<MapStreamingRequestContract>();
            // An event stamped with this node's own client name was already applied here when it
            // was raised, so it is dropped. Returning here also skips the re-emit below, so the
            // Master never sends its own events back out.
            if (contract.ClientName == synchronizationSettingsService.GetSynchronizationClientInfo().ClientName)
                return;
            // An unlisted change type applies nothing locally, but the event still reaches the
            // re-emit below.
            switch (contract.ChangedType)
            {
                case MapStreamingServiceTypeEnum.AddRequest:
                    await mapStreamingRequestService.TryAddStreamingRequestFromEventAsync(contract);
                    break;
                case MapStreamingServiceTypeEnum.AcceptRequest:
                    await mapStreamingRequestService.TryAcceptRequestFromEventAsync(contract);
                    break;
                case MapStreamingServiceTypeEnum.DeclineRequest:
                    await mapStreamingRequestService.TryDeclineRequestFromEventAsync(contract);
                    break;
                case MapStreamingServiceTypeEnum.CancelRequest:
                    await mapStreamingRequestService.TryCancelRequestFromEventAsync(contract);
                    break;
                case MapStreamingServiceTypeEnum.ExpireRequest:
                    await mapStreamingRequestService.TryExpireRequestFromEventAsync(contract);
                    break;
            }
            // Only the Master fans events out. It marks the event for all clients in both its
            // headers and the routing list and emits it on the session exchange, while other nodes
            // only apply it.
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                currentEvent.Headers = new List<string> { SynchronizationNamingHelper.AllClientsString };
                await eventPublisher.EmitEvent(currentEvent, SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName(), false, true, true, new List<string> { SynchronizationNamingHelper.AllClientsString });
            }
        }

        private async Task HandleMapOvertakingServiceEvent(BaseSynchronizationEvent currentEvent)
        {
            // Follows the same steps as the streaming handler: convert, skip this node's own
            // events, apply by change type, then re-emit on the Master.
            var contract = currentEvent.Contract.ToSpecifiedType<MapOvertakingRequestContract>();
            if (contract.ClientName == synchronizationSettingsService.GetSynchronizationClientInfo().ClientName)
                return;
            switch (contract.ChangedType)
            {
                case MapOvertakingServiceTypeEnum.AddRequest:
                    await mapOvertakingRequestService.TryAddRequestAsyncFromEvent(contract);
                    break;
                case MapOvertakingServiceTypeEnum.AcceptRequest:
                    await mapOvertakingRequestService.TryAcceptRequestAsyncFromEvent(contract);
                    break;
                case MapOvertakingServiceTypeEnum.RejectRequest:
                    await mapOvertakingRequestService.TryRejectRequestAsyncFromEvent(contract);
                    break;
                case MapOvertakingServiceTypeEnum.RemoveRequest:
                    await mapOvertakingRequestService.TryRemoveRequestAsyncFromEvent(contract);
                    break;
                case MapOvertakingServiceTypeEnum.CancelRequest:
                    await mapOvertakingRequestService.TryCancelRequestFromEvent(contract);
                    break;
            }


            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                currentEvent.Headers = new List<string> { SynchronizationNamingHelper.AllClientsString };
                await eventPublisher.EmitEvent(currentEvent, SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName(), false, true, true, new List<string> { SynchronizationNamingHelper.AllClientsString });
            }

        }

        /// <summary>
        /// Runs the same dispatch as HandleEvent, including the base HandleEvent call. It returns
        /// true once the chosen handler finishes, for any event type; an exception from a handler
        /// propagates instead of producing false.
        /// </summary>
        public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
        {
            using var _ = synchronizationHandlerScopeProvider.Begin();
            await base.HandleEvent(currentEvent);
            switch (currentEvent.EventType)
            {
                case SynchronizationEventType.Session_UserSession_Update:
                    await HandleUserSessionUpdate(currentEvent);

                    break;
                case SynchronizationEventType.Session_UserSession_Changed:
                    await HandleUserSessionChange(currentEvent);

                    break;
                case SynchronizationEventType.Session_UserRoleReadiness_Changed:
                    await UserRoleReadinessChanged(currentEvent);

                    break;
                case SynchronizationEventType.Session_UserRolePermission_Changed:
                    await HandleUserRolePermissionChanged(currentEvent);

                    break;
                case SynchronizationEventType.Session_MapSession_Changed:
                    await HandleMapSessionChanged(currentEvent);
                    break;
                case SynchronizationEventType.Session_MapOvertakingService:
                    await HandleMapOvertakingServiceEvent(currentEvent);
                    break;
                case SynchronizationEventType.Session_MapStreamingService:
                    await HandleMapStreamingServiceEvent(currentEvent);
                    break;
            }

            return true;
        }

        private async Task HandleMapSessionChanged(BaseSynchronizationEvent currentEvent)
        {
            // The echo check below reads ClientName from this converted contract, not from the
            // event envelope.
            var contract = currentEvent.Contract.ToSpecifiedType<MapSessionUpdateContract>();

            if (contract.ClientName == synchronizationSettingsService.GetSynchronizationClientInfo().ClientName)
            {
                return;
            }

            // Each change type maps to exactly one map session manager method. An unlisted type
            // changes nothing locally but is still re-emitted on the Master.
            switch (contract.ChangedType)
            {

                case MapSessionChangedTypeEnum.SetMapCurrentViewer:
                    mapSessionManagr.TrySetMapCurrentViewerIdFromEvent(contract);
                    break;

                case MapSessionChangedTypeEnum.ClearMapCurrentViewers:

                    mapSessionManagr.TryClearMapCurrentViewersFromEvent(contract);

                    break;
                case MapSessionChangedTypeEnum.ClearMapViewerId:
                    mapSessionManagr.TryClearMapCurrentViewerIdFromEvent(contract);
                    break;
                case MapSessionChangedTypeEnum.SetMapCurrentUser:
                    mapSessionManagr.TrySetMapCurrentUserIdFromEvent(contract);
                    break;
                case MapSessionChangedTypeEnum.ClearMapCurrentUser:
                    mapSessionManagr.TryClearMapCurrentUserIdFromEvent(contract);
                    break;
                case MapSessionChangedTypeEnum.UpdateDictinary:
                    mapSessionManagr.TryMergeMapSessionDictinary(contract);
                    break;
            }
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                currentEvent.Headers = new List<string> { SynchronizationNamingHelper.AllClientsString };
                await eventPublisher.EmitEvent(currentEvent, SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName(), false, true, true, new List<string> { SynchronizationNamingHelper.AllClientsString });
            }
        }

        /// <summary>
        /// The origin check goes through the stored session of the user named in the event. If no
        /// session is found, the null-conditional yields null, which does not match a non-null
        /// client name, so the change is still applied with a null session.
        /// </summary>
        private async Task UserRoleReadinessChanged(BaseSynchronizationEvent currentRoleEvent)
        {
            var contract = currentRoleEvent.Contract.ToSpecifiedType<RoleReadinessChangedEvent>();
            var session = await userSessionManager.GetUserSession(contract.UserId);
            if (session?.SynchronizationClientName == synchronizationSettingsService.GetSynchronizationClientInfo().ClientName)
                return;
            // Readiness is nullable and read with .Value, so an event without a readiness value
            // throws InvalidOperationException here, and nothing is then notified or re-emitted.
            await openRolesAndMissionsManager.ChangeUserActiveRoleReadinessAsyncFromEvent(session, contract.RoleId, contract.Readiness.Value);
            // Connected clients are notified only after the local readiness change has completed.
            await securityClientNotifier.UserRoleReadinessChange(contract);
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                currentRoleEvent.Headers = new List<string> { SynchronizationNamingHelper.AllClientsString };
                await eventPublisher.EmitEvent(currentRoleEvent, SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName(), false, true, true, new List<string> { SynchronizationNamingHelper.AllClientsString });
            }
        }
        /// <summary>
        /// The origin check reads SessionData, so the contract must carry session data or the
        /// comparison throws NullReferenceException.
        /// </summary>
        private async Task HandleUserRolePermissionChanged(BaseSynchronizationEvent currentEvent)
        {
            var contract = currentEvent.Contract.ToSpecifiedType<SetActiveRolesContract>();
            if (contract.SessionData.SynchronizationClientName == synchronizationSettingsService.GetSynchronizationClientInfo().ClientName)
                return;
            // A null RoleIds list removes the user's session entirely. Any non-null list, even an
            // empty one, goes to the active-role setter instead.
            if (contract.RoleIds == null)
                await userSessionManager.RemoveUserSessionFromEvent(contract);
            else
                await openRolesAndMissionsManager.SetUserActiveRoleIdsAsyncFromEvent(contract);
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                currentEvent.Headers = new List<string> { SynchronizationNamingHelper.AllClientsString };
                await eventPublisher.EmitEvent(currentEvent, SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName(), false, true, true, new List<string> { SynchronizationNamingHelper.AllClientsString });
            }
        }

        /// <summary>
        /// This handler has no origin check; it answers the request by sending this node's
        /// dictionaries back to the requesting client.
        /// </summary>
        private async Task HandleUserSessionUpdate(BaseSynchronizationEvent currentEvent)
        {
            var contract = currentEvent.Contract.ToSpecifiedType<UserSessionUpdateContract>();

            // The Master records the client's reported version number before the start-date check,
            // so the number is saved even when the rest of the request is ignored.
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                // Expects a stored client with the contract's name, because the assignment below
                // needs a non-null result.
                var client = await clientrepository.GetFirstOrDefaultAsync(c => c.Name == contract.ClientName);
                client.VersionNumber = contract.VersionNumber;
                await clientrepository.UpdateAsync(client);
            }


            // Requests that started before this node's StartSyncDate get no reply. The comparison
            // is strict, so a request stamped exactly at StartSyncDate is still answered.
            if (contract.StartDate < userSessionManager.StartSyncDate)
                return;

            try
            {
                var session = userSessionManager.GetCurrentUserSession();
                // The session dictionary and the regular and mobile open-role dictionaries are
                // read in turn and sent together as one snapshot.
                var sessiondic = await userSessionManager.GetSessionDic();
                var opnRoles = await userSessionManager.GetUserOpenRolesDic();
                var mobileOpnRoles = await userSessionManager.GetMobileUserOpenRolesDic();
                // The contract is typed UpdateUserSessionDic and addressed to the requesting
                // client through Destination. HandleUserSessionChange routes a contract of this
                // type to UpdateUserSessionDicFromEvent.
                var missionAktionEventContract = new MissionAktionEventContract
                {
                    UserSessionDictinary = sessiondic,
                    UserRolesAndMissionsDictionary = opnRoles,
                    MobileUserRolesAndMissionsDictionary = mobileOpnRoles,
                    Type = ActionTypeEnum.UpdateUserSessionDic,
                    SiteId = contract.SiteId,
                    Destination = contract.ClientName
                };
                await userSessionManager.PublishMissionAktionEvent(missionAktionEventContract, false);
                // The map-session dictionary goes to the same destination, and only after the
                // user-session snapshot has been published.
                await mapSessionManagr.PublishMapSessionUpdateDictinaryEvent(missionAktionEventContract.Destination);
            }
            catch (Exception)
            {

            }

        }
        private async Task HandleUserSessionChange(BaseSynchronizationEvent currentEvent)
        {
            // The payload wraps a mission action contract: its type selects the change, and its
            // client name decides whether the event is this node's own echo.
            var contract = currentEvent.Contract.ToSpecifiedType<UserSessionChangedContract>();
            if (contract.MissionAktionEventContract.SynchronizationClientName == synchronizationSettingsService.GetSynchronizationClientInfo().ClientName)
                return;
            var eventContract = contract.MissionAktionEventContract;
            switch (eventContract.Type)
            {
                case ActionTypeEnum.ChangeRoleIsPresent:
                    // UserId and RoleId are nullable and read with .Value, so this branch throws
                    // InvalidOperationException if either is missing.
                    await userSessionManager.ChangeRoleIsPresentFromEvent(eventContract.ChangeRoleIsPresentContract.UserId.Value, eventContract.ChangeRoleIsPresentContract.RoleId.Value, eventContract.ChangeRoleIsPresentContract.IsPresent);
                    break;
                case ActionTypeEnum.Update:
                    // Update and Add follow the same path. The session is added or updated, and
                    // then the Master records the client's last notification time from the
                    // session's LastActivityDate, but only when the session names its client.
                    await userSessionManager.AddOrUpdateUserSessionFromEvent(contract.SessionData);
                    if (!string.IsNullOrEmpty(contract?.SessionData?.SynchronizationClientName) && synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
                    {
                        await synchronizationMasterClientsManager.UpdateClientLastNotificationDate(contract!.SessionData!.SynchronizationClientName, contract.SessionData.LastActivityDate);
                    }
                    break;

                case ActionTypeEnum.ChangeRoleSubstitution:
                    await userSessionManager.ChangeRoleSubstitutionFromEvent(eventContract.ChangeRoleSubstitutionContract.UserId, eventContract.ChangeRoleSubstitutionContract.RoleId, eventContract.ChangeRoleSubstitutionContract.RoleSubstitutionId);
                    break;
                case ActionTypeEnum.ChangeRoleExpectedReturnDate:
                    await userSessionManager.ChangeRoleExpectedReturnDateFromEvent(eventContract.ChangeRoleExpectedReturnDateContract.UserId, eventContract.ChangeRoleExpectedReturnDateContract.RoleId, eventContract.ChangeRoleExpectedReturnDateContract.ExpectedReturnDate);
                    break;
                case ActionTypeEnum.Delete:
                    await userSessionManager.RemoveUserSessionFromEvent(eventContract.SetActiveRolesContract);

                    break;
                case ActionTypeEnum.OpenMission:
                    await userSessionManager.OpenMissionFromEvent(contract.SessionData, eventContract.OpenMissionContract);
                    // After the local mission change, clients are told that the mission's roles
                    // changed. MissionId must be set here, since .Value throws when it is missing.
                    await securityClientNotifier.MissionRolesChanged(new MissionRolesChangedContract(eventContract.UserId, eventContract.MissionId.Value));
                    break;
                case ActionTypeEnum.CloseMission:
                    await userSessionManager.CloseMissionFromEvent(contract.SessionData, eventContract.MissionId.Value);
                    await securityClientNotifier.MissionRolesChanged(new MissionRolesChangedContract(eventContract.UserId, eventContract.MissionId.Value));
                    break;
                case ActionTypeEnum.ChangeUserActiveRoleReadiness:
                    await userSessionManager.ChangeUserActiveRoleReadinessFromEvent(eventContract.ChangeRoleReadinessContract.UserId, eventContract.ChangeRoleReadinessContract.RoleId, eventContract.ChangeRoleReadinessContract.Readiness);

                    break;
                case ActionTypeEnum.Add:
                    await userSessionManager.AddOrUpdateUserSessionFromEvent(contract.SessionData);
                    if (!string.IsNullOrEmpty(contract?.SessionData?.SynchronizationClientName) && synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
                    {
                        await synchronizationMasterClientsManager.UpdateClientLastNotificationDate(contract!.SessionData!.SynchronizationClientName, contract.SessionData.LastActivityDate);
                    }
                    break;

                // The whole mission action contract, not just SessionData, is passed on for the
                // dictionary update.
                case ActionTypeEnum.UpdateUserSessionDic:
                    await userSessionManager.UpdateUserSessionDicFromEvent(contract.MissionAktionEventContract);
                    break;

            }
            // Local clients are notified for any action type, including types the switch does not
            // handle, as long as the event names a user; Guid.Empty skips the notification.
            if (contract != null && eventContract.UserId != Guid.Empty)
            {
                await userSessionChangeClientNotifier.Notify(new UserSessionChangeEvent(eventContract.Type, eventContract.UserId));

            }
            // The local change notification is awaited before the Master re-emits the event to the
            // other clients.
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                currentEvent.Headers = new List<string> { SynchronizationNamingHelper.AllClientsString };
                await eventPublisher.EmitEvent(currentEvent, SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName(), false, true, true, new List<string> { SynchronizationNamingHelper.AllClientsString });
            }
        }

        #endregion

    }
}
