/*
 * Publishes user create, edit, delete, restore and state-change events to the synchronization
 * event emitter. On a master node, create and edit events are split between two groups of client
 * names, held in each event's Headers. One group is the clients allowed to see the user's
 * departments, the other the department-restricted clients that are not. Password and salt data
 * may be overwritten with a mask before an event is built. On other nodes a single event goes out
 * with no client list. Delete, restore and state-change events are emitted directly without any
 * client split.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Users
{
    public class UserSynchronizationSubservice : IUserSynchronizationSubservice
    {
        #region Constructor
        private readonly IRepository<SynchronizationMasterClient> synchronizationMasterClient;
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
        private readonly ISynchronizationSettingsService synchronizationSettingsService;
        private readonly IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository;

        public UserSynchronizationSubservice(
            IRepository<SynchronizationMasterClient> synchronizationMasterClient,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ISynchronizationSettingsService synchronizationSettingsService,
            IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository)
        {
            this.synchronizationMasterClient = synchronizationMasterClient;
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.synchronizationMasterClientDepartmentStationRepository = synchronizationMasterClientDepartmentStationRepository;
        }
        #endregion

        public async Task PublishCreateUserEvent(UserFormInputContract userFormInputContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            // Administrators, external users and users tied to a client name are masked for every
            // recipient before any event is built.
            if (userFormInputContract.TypeOfUserEnum is TypeOfUserEnum.Administrator or TypeOfUserEnum.ExternalUser
                || !string.IsNullOrEmpty(userFormInputContract.ClientName))
            {
                EncryptData(userFormInputContract);
            }
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                // Clients with access are found before masking for the restricted group, so their
                // event is built from the contract as it stands at this point.
                await EmitCreateEventsForClients(await GetClientsWithAccess(userFormInputContract.Departments), userFormInputContract, SynchronizationEventType.User_Create, id, siteId, dateCreated);
                var clientsWithNoAccess = await GetClientsWithNoAccess(userFormInputContract.Departments);
                // The extra mask applies only to SmartSense users, and only when at least one
                // restricted client lacks access. Moving it above the first emit would also mask
                // the data sent to clients with access.
                if (clientsWithNoAccess.Any()
                    && userFormInputContract.TypeOfUserEnum == TypeOfUserEnum.SmartSenseUser)
                {
                    EncryptData(userFormInputContract);
                }
                // This emit runs even when the list is empty, producing an event with empty
                // Headers.
                await EmitCreateEventsForClients(
                    clientsWithNoAccess,
                    userFormInputContract,
                    SynchronizationEventType.User_Create, id, siteId, dateCreated);
            }
            else
            {
                // Non-master nodes wrap even a create in an update contract and emit one event
                // without setting Headers.
                var contract = new BaseSynchronizationUpdateContract<UserFormInputContract>(userFormInputContract, dateCreated);
                var syncEvent = PrepareUserEvent(SynchronizationEventType.User_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(syncEvent, false);
            }
        }

        /// <summary>
        /// Returns the names of clients with department-restricted access that are linked to none
        /// of the given departments. Example: A has full access, B and C are restricted, and B is
        /// linked to department 1. For departments [1] this returns [C]. A null or empty list
        /// returns nothing.
        /// </summary>
        private async Task<IEnumerable<string>> GetClientsWithNoAccess(List<DepartmentInputContract> departments)
        {
            if (departments == null || departments.Count == 0) return Array.Empty<string>();
            var result = new List<string>();
            var allClients = synchronizationMasterClient.GetAll().Select(x => x.Name).ToList();
            // Starts from every restricted client, then removes each one linked to a requested
            // department.
            var departmentAccessClients = synchronizationMasterClient.GetMany(x => x.UseDepartmentMissionAccess == true).Select(x => x.Name).ToList();
            var departmentIds = departments.Select(d => d.Id);
            var res = await synchronizationMasterClientDepartmentStationRepository.GetMany(c => departmentIds.Contains(c.DepartmentStationId)).Select(s => s.SynchronizationMasterClient.Name).ToListAsync();
            // Each Remove drops only one matching name, so a client linked to several requested
            // departments is still removed once per link.
            foreach (var item in res)
            {
                departmentAccessClients.Remove(item);
            }
            foreach (var item in departmentAccessClients)
            {
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Returns full-access clients plus restricted clients linked to any given department,
        /// without duplicates. With the earlier example and departments [1], this yields [A, B]. A
        /// null list returns nothing. An empty list still returns every full-access client, because
        /// no department link matches.
        /// </summary>
        private async Task<IEnumerable<string>> GetClientsWithAccess(List<DepartmentInputContract> departments)
        {
            if (departments == null) return Array.Empty<string>();
            var result = new List<string>();
            var fullAccessClients = await synchronizationMasterClient.GetMany(x => x.UseDepartmentMissionAccess == false).Select(x => x.Name).ToListAsync();
            result.AddRange(fullAccessClients);
            var departmentIds = departments.Select(d => d.Id);
            // Follows the link entity to its client to get the name. A client linked to several
            // requested departments appears once per link until Distinct removes the repeats.
            var res = await synchronizationMasterClientDepartmentStationRepository.GetMany(c => departmentIds.Contains(c.DepartmentStationId)).Select(s => s.SynchronizationMasterClient.Name).ToListAsync();
            result.AddRange(res);
            return result.Distinct().ToList();
        }

        /// <summary>
        /// Replaces the password with a fixed mask. It also masks the password and salt inside the
        /// synchronization password data, creating that object if it is null. The contract is
        /// changed in place, so callers that emit afterwards send masked data.
        /// </summary>
        public static void EncryptData(UserFormInputContract userFormInputContract)
        {
            userFormInputContract.Password = "########";
            if (userFormInputContract.PasswordDataForSynchronization != null)
            {
                userFormInputContract.PasswordDataForSynchronization.Password = "########";
                userFormInputContract.PasswordDataForSynchronization.Salt = "########";
            }
            else
            {
                userFormInputContract.PasswordDataForSynchronization = new PasswordSynchronizationContract()
                {
                    Password = "########",
                    Salt = "########"
                };
            }
        }

        /// <summary>
        /// Follows the same masking and client-split rules as the create path. Master events use
        /// update contracts, and dateModified is passed as the contract date.
        /// </summary>
        public async Task PublishEditUserEvent(UserFormInputContract userFormInputContract, Guid id, DateTime dateModified, Guid siteId)
        {
            if (userFormInputContract.TypeOfUserEnum is TypeOfUserEnum.Administrator or TypeOfUserEnum.ExternalUser
                || !string.IsNullOrEmpty(userFormInputContract.ClientName))
            {
                EncryptData(userFormInputContract);
            }
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                await EmitUpdateEventsForClients(await GetClientsWithAccess(userFormInputContract.Departments), userFormInputContract, SynchronizationEventType.User_Edit, id, siteId, dateModified);
                var clientsWithNoAccess = await GetClientsWithNoAccess(userFormInputContract.Departments);
                if (clientsWithNoAccess.Any()
                    && userFormInputContract.TypeOfUserEnum == TypeOfUserEnum.SmartSenseUser)
                {
                    EncryptData(userFormInputContract);
                }
                await EmitUpdateEventsForClients(
                    clientsWithNoAccess,
                    userFormInputContract,
                    SynchronizationEventType.User_Edit, id, siteId, dateModified);

            }
            else
            {
                var contract = new BaseSynchronizationUpdateContract<UserFormInputContract>(userFormInputContract, dateModified);
                var syncEvent = PrepareUserEvent(SynchronizationEventType.User_Edit, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(syncEvent, false);
            }

        }

        /// <summary>
        /// Builds one create event for all given clients, with their names copied into Headers. It
        /// does not emit one event per client.
        /// </summary>
        private async Task EmitCreateEventsForClients(IEnumerable<string> clients, UserFormInputContract userFormInputContract, SynchronizationEventType eventType, Guid id, Guid siteId, DateTime dateModified)
        {
            var contract = new BaseSynchronizationCreateContract<UserFormInputContract>(userFormInputContract, dateModified);
            var syncEvent = PrepareUserEvent(eventType, contract, id, siteId);
            syncEvent.Headers = clients.ToList();
            await synchronizationEventEmitterService.EmitEvent(syncEvent, false);
        }

        /// <summary>
        /// Same as the create variant, but wraps the contract as an update.
        /// </summary>
        private async Task EmitUpdateEventsForClients(IEnumerable<string> clients, UserFormInputContract userFormInputContract, SynchronizationEventType eventType, Guid id, Guid siteId, DateTime dateModified)
        {
            var contract = new BaseSynchronizationUpdateContract<UserFormInputContract>(userFormInputContract, dateModified);
            var syncEvent = PrepareUserEvent(eventType, contract, id, siteId);
            syncEvent.Headers = clients.ToList();
            await synchronizationEventEmitterService.EmitEvent(syncEvent, false);
        }

        /// <summary>
        /// Emits one event for the whole id list, so the event key is Guid.Empty rather than a
        /// single user id. No client list is attached.
        /// </summary>
        public async Task PublishDeleteUserEvent(ListIdsContract deleteContract, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<ListIdsContract>(deleteContract, dateModified);
            await synchronizationEventEmitterService.EmitEvent(
                PrepareUserEvent(SynchronizationEventType.User_DeleteMany, contract, Guid.Empty, siteId), false);
        }

        /// <summary>
        /// Like delete, one event covers every listed id and the key is Guid.Empty.
        /// </summary>
        public async Task PublishRestoreUsersEvent(ListIdsContract restoreContract, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<ListIdsContract>(restoreContract, dateModified);
            await synchronizationEventEmitterService.EmitEvent(
                PrepareUserEvent(SynchronizationEventType.User_RestoreMany, contract, Guid.Empty, siteId), false);
        }

        /// <summary>
        /// Sends the contract unmasked and without a client list, whatever the node's
        /// synchronization role.
        /// </summary>
        public async Task PublishUpdateUserStateEvent(UserFormInputContract editContract, Guid userId, DateTime userDateModified, Guid userSiteId)
        {
            var contract = new BaseSynchronizationUpdateContract<UserFormInputContract>(editContract, userDateModified);
            var syncEvent = PrepareUserEvent(SynchronizationEventType.User_UpdateState, contract, userId, userSiteId);
            await synchronizationEventEmitterService.EmitEvent(syncEvent, false);
        }

        /// <summary>
        /// Every user event shares the User category. The key identifies the affected user, or is
        /// Guid.Empty for list-based events.
        /// </summary>
        private static BaseSynchronizationEvent PrepareUserEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
        {
            return new BaseSynchronizationEvent(eventType, SynchronizationEventCategory.User, contract, key, siteId);
        }
    }
}
