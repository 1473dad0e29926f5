/*
 * Turns changes to landmark objects and their sub-records (base data, contacts, documents, fire
 * department data, hazards, equipment, rescue, preventive data, tasks) into
 * BaseSynchronizationEvent instances and passes them to the event emitter. For base data create
 * and update, and for every sub-record create, it first checks the synchronization role. On a
 * Master node it resolves recipient client names through GetClinetsWithAccess, stores them in the
 * event Headers and emits with the extra flag set to true. Base data create also emits a second,
 * masked copy to the clients returned by GetClinetsWithNoAccess. Document and task events first
 * copy uploaded form files into byte arrays on the contract and clear the original file
 * references. Every delete event, and every update other than base data, is emitted with no
 * headers whatever the role.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.ObjectManagement.Documents;
using DomainServices.Contracts.ObjectManagement.PreventiveFP;
using DomainServices.Contracts.ObjectManagement.Rescue;
using DomainServices.Contracts.ObjectManagement.Tasks;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Synchronization;
using Microsoft.AspNetCore.Http;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using Dto.ObjectManagement;

namespace DomainServices.Services.ObjectManagement
{
    public class LandmarkObjectSynchronizationSubservice : ILandmarkObjectSynchronizationSubservice
    {
        /// <summary>
        /// Receives every event built here; on a Master node it is called with a second argument of
        /// true together with a Headers list.
        /// </summary>
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
        /// <summary>
        /// Read on each publish call to decide between the Master path and the header-less path.
        /// </summary>
        private readonly ISynchronizationSettingsService synchronizationSettingsService;

        /// <summary>
        /// Share rows link a landmark object to extra department stations besides its owning one;
        /// they widen the set of stations used for recipient lookup.
        /// </summary>
        private readonly IRepository<LandmarkObjectShare> shareRepo;
        /// <summary>
        /// Used only to read the owning DepartmentStationId of the object during recipient lookup.
        /// </summary>
        private readonly IRepository<LandmarkObject> objectRepo;
        /// <summary>
        /// Master clients, split by UseDepartmentMissionAccess: false means the client receives
        /// every object, true means access depends on department station links.
        /// </summary>
        private readonly IRepository<DomainModel.Entitites.SynchronizationMasterClient> synchronizationMasterClient;
        /// <summary>
        /// Link rows between master clients and department stations; their client Name values
        /// become recipient headers.
        /// </summary>
        private readonly IRepository<DomainModel.Entitites.SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository;


        public LandmarkObjectSynchronizationSubservice(IRepository<DomainModel.Entitites.SynchronizationMasterClient> synchronizationMasterClient, IRepository<LandmarkObjectShare> shareRepo, IRepository<LandmarkObject> objectRepo, IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository, ISynchronizationSettingsService synchronizationSettingsService, ISynchronizationEventEmitterService synchronizationEventEmitterService)
        {
            this.synchronizationMasterClient = synchronizationMasterClient;
            this.objectRepo = objectRepo;
            this.shareRepo = shareRepo;
            this.synchronizationMasterClientDepartmentStationRepository = synchronizationMasterClientDepartmentStationRepository;
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
        }
        #region OBJECT
        /// <summary>
        /// On a Master node the same create is emitted twice: once in full to clients with access,
        /// and once with location, contact and note fields masked to department-restricted clients
        /// that lack access. On any other role a single event without headers is emitted.
        /// </summary>
        public async Task PublishCreateBaseDataEvent(LandmarkObjectInputContract addBaseDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                var contract = new BaseSynchronizationCreateContract<LandmarkObjectInputContract>(addBaseDataContract, dateCreated);
                // Both recipient lists are resolved up front from the object id, which is also the
                // event key here. The two lists are disjoint, because the no-access list holds
                // only department-restricted clients that have no link to the object's stations.
                List<string> clientsWithAccess = await GetClinetsWithAccess(id);
                List<string> clientsWithNoAccess = await GetClinetsWithNoAccess(id);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectBaseData, SynchronizationEventType.LandmarkObjectBaseData_Create, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                // The full event is emitted before the fields below are overwritten, so it goes
                // out built from the unmasked contract.
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);

                // Clear sensitive data for users who lack authority to see them
                contract.Contract.MapLatitude = null;
                // Nullable values are set to null, and text values are replaced by the fixed
                // placeholder string.
                contract.Contract.MapLongitude = null;
                contract.Contract.Fax = "#######";
                contract.Contract.City = "#######";
                contract.Contract.CsvImportFileRowNumber = null;
                contract.Contract.Email = "#######";
                contract.Contract.MapAddress = "#######";
                contract.Contract.Notes = "#######";
                contract.Contract.Phone = "#######";
                contract.Contract.PostCode = "#######";
                contract.Contract.StreetAndNumberOrPoi = "#######";
                contract.Contract.OperatingFileNumber = "#######";

                // Same category, type, key and site as the first event; only the contract contents
                // and the Headers differ.
                var createEvent2 = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectBaseData, SynchronizationEventType.LandmarkObjectBaseData_Create, contract, id, siteId);

                // When there are no department-restricted clients without access, this list is
                // empty and the masked event is still emitted, with empty headers.
                createEvent2.Headers = clientsWithNoAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent2, true);
            }
            else
            {
                // Non-Master path: one unmasked event with no recipient filtering, emitted through
                // the single-argument overload.
                var contract = new BaseSynchronizationCreateContract<LandmarkObjectInputContract>(addBaseDataContract, dateCreated);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectBaseData, SynchronizationEventType.LandmarkObjectBaseData_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        /// <summary>
        /// On a Master node the edit reaches only clients with access. Unlike create, no masked
        /// copy goes out, so restricted clients without access receive no edit event for the
        /// object.
        /// </summary>
        public async Task PublishUpdateBaseDataEvent(LandmarkObjectInputContract updateBaseDataContract, Guid id, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<LandmarkObjectInputContract>(updateBaseDataContract, dateModified);

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(id);

                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectBaseData, SynchronizationEventType.LandmarkObjectBaseData_Edit, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectBaseData, SynchronizationEventType.LandmarkObjectBaseData_Edit, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        /// <summary>
        /// No role check and no headers, so the delete is emitted the same way on every node.
        /// </summary>
        public async Task PublishDeleteBaseDataEvent(Guid id, DateTime dateDeleted, Guid siteId)
        {
            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectBaseData, SynchronizationEventType.LandmarkObjectBaseData_Delete, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }
        #endregion

        #region CONTACT
        /// <summary>
        /// The event key is the contact id. Recipients are resolved from the parent
        /// LandmarkObjectId on the contract, because GetClinetsWithAccess looks up the landmark
        /// object and its shares by that id.
        /// </summary>
        public async Task PublishCreateContactEvent(LandmarkObjectContactFormContract addContactDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<LandmarkObjectContactFormContract>(addContactDataContract, dateCreated);

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(addContactDataContract.LandmarkObjectId);

                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectContact, SynchronizationEventType.LandmarkObjectContact_Create, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectContact, SynchronizationEventType.LandmarkObjectContact_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        /// <summary>
        /// Emitted without headers on every role, unlike the create path.
        /// </summary>
        public async Task PublishUpdateContactEvent(LandmarkObjectContactFormContract updateContactDataContract, Guid id, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<LandmarkObjectContactFormContract>(updateContactDataContract, dateModified);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectContact, SynchronizationEventType.LandmarkObjectContact_Edit, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }

        /// <summary>
        /// Delete carries only the deletion timestamp, so no recipient lookup is done.
        /// </summary>
        public async Task PublishDeleteContactEvent(Guid id, DateTime dateDeleted, Guid siteId)
        {
            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectContact, SynchronizationEventType.LandmarkObjectContact_Delete, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }
        #endregion

        #region DOCUMENT
        /// <summary>
        /// Converts the uploaded file into a serializable byte payload before wrapping, then
        /// resolves recipients from the parent object id on the contract.
        /// </summary>
        public async Task PublishCreateDocumentEvent(LandmarkObjectDocumentAddContract addDocumentContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            // The reassigned contract now carries FormFileSynchronizationContract and has a null
            // File, and it is this instance that gets wrapped into the event.
            addDocumentContract = await PrepareLandmarkObjectDocumentAddContractFile(addDocumentContract);
            var contract = new BaseSynchronizationCreateContract<LandmarkObjectDocumentAddContract>(addDocumentContract, dateCreated);

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(addDocumentContract.LandmarkObjectId);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectDocument, SynchronizationEventType.LandmarkObjectDocument_Create, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectDocument, SynchronizationEventType.LandmarkObjectDocument_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        /// <summary>
        /// The edit contract goes out as is, with no file conversion and no recipient headers.
        /// </summary>
        public async Task PublishUpdateDocumentEvent(LandmarkObjectDocumentEditContract updateDocumentContract, Guid id, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<LandmarkObjectDocumentEditContract>(updateDocumentContract, dateModified);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectDocument, SynchronizationEventType.LandmarkObjectDocument_Edit, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }

        /// <summary>
        /// Same delete shape as the other sub-records, keyed by the document id.
        /// </summary>
        public async Task PublishDeleteDocumentEvent(Guid id, DateTime dateDeleted, Guid siteId)
        {
            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectDocument, SynchronizationEventType.LandmarkObjectDocument_Delete, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }
        #endregion

        #region FIREDEPARTMENT
        /// <summary>
        /// Recipients come from the parent LandmarkObjectId, and id is used only as the event key.
        /// </summary>
        public async Task PublishCreateFireDepartmentEvent(LandmarkObjectFireDepartmentContract addFireDepartmentDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<LandmarkObjectFireDepartmentContract>(addFireDepartmentDataContract, dateCreated);

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(addFireDepartmentDataContract.LandmarkObjectId);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectFireDepartment, SynchronizationEventType.LandmarkObjectFireDepartment_Create, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectFireDepartment, SynchronizationEventType.LandmarkObjectFireDepartment_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        /// <summary>
        /// Builds the recipient list in two parts: first the names of every client with
        /// UseDepartmentMissionAccess false, then the names of clients linked to any station that
        /// owns or shares the object. Duplicates are not removed. For example, if the object is
        /// owned by station A and shared with B, and client X is linked to both, X appears twice. A
        /// full-access client that also has a station link appears in both parts.
        /// </summary>
        public async Task<List<string>> GetClinetsWithAccess(Guid landmarkObjectId)
        {
            List<string> result = new List<string>();
            // GetMany is enumerated synchronously here with ToList, unlike the awaited queries
            // below.
            var fullAccessClients = (from x in synchronizationMasterClient.GetMany(x => x.UseDepartmentMissionAccess == false) select x.Name).ToList();
            result.AddRange(fullAccessClients);
            // If no object with this id exists, depId is null and only the share stations, if any,
            // are used.
            var depId = (await objectRepo.GetFirstOrDefaultAsync(a => a.Id == landmarkObjectId))?.DepartmentStationId;
            // Collects the station ids of every share row for the object; the list may be empty.
            List<Guid?> departmentIds = (await (from x in shareRepo.GetAll().Where(n => n.LandmarkObjectId == landmarkObjectId) select x.DepartmentStationId).ToListAsync())!;
            // Adds the owning station to the share stations, so both owner and sharers count as
            // granting access.
            if (depId.HasValue) departmentIds.Add(depId);
            // Contains over the collected ids becomes a membership filter on the link table, and
            // each matching link row contributes its client's Name. An empty id list yields no
            // names.
            var res = await (from x in synchronizationMasterClientDepartmentStationRepository.GetMany(c => departmentIds.Contains(c.DepartmentStationId)) select x.SynchronizationMasterClient.Name).ToListAsync();
            result.AddRange(res);
            return result;
        }
        /// <summary>
        /// Returns department-restricted clients (UseDepartmentMissionAccess true) that are not
        /// linked to the owning or any sharing station of the object. Full-access clients are never
        /// included, so this list never overlaps the part of GetClinetsWithAccess built from the
        /// flag.
        /// </summary>
        public async Task<List<string>> GetClinetsWithNoAccess(Guid landmarkObjectId)
        {
            List<string> result = new List<string>();
            List<string> departmentAccessClients = (from x in synchronizationMasterClient.GetMany(x => x.UseDepartmentMissionAccess == true) select x.Name).ToList();
            // Same station resolution as GetClinetsWithAccess: the owning station if the object
            // exists, plus every share station.
            var depId = (await objectRepo.GetFirstOrDefaultAsync(a => a.Id == landmarkObjectId))?.DepartmentStationId;
            List<Guid?> departmentIds = (await (from x in shareRepo.GetAll().Where(n => n.LandmarkObjectId == landmarkObjectId) select x.DepartmentStationId).ToListAsync())!;
            if (depId.HasValue) departmentIds.Add(depId);
            var res = await (from x in synchronizationMasterClientDepartmentStationRepository.GetMany(c => departmentIds.Contains(c.DepartmentStationId)) select x.SynchronizationMasterClient.Name).ToListAsync();
            // List.Remove drops only the first matching name, and a name that is absent is
            // ignored. For example, with restricted clients [P, Q, R] and linked names [Q, Q], the
            // first Remove takes out Q and the second does nothing, leaving [P, R].
            foreach (var item in res)
            {
                departmentAccessClients.Remove(item);
            }
            // Copies the remaining names into a new list, which is returned.
            foreach (var item in departmentAccessClients)
            {
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Emitted without recipient headers on every role.
        /// </summary>
        public async Task PublishUpdateFireDepartmentEvent(LandmarkObjectFireDepartmentContract updateFireDepartmentDataContract, Guid id, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<LandmarkObjectFireDepartmentContract>(updateFireDepartmentDataContract, dateModified);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectFireDepartment, SynchronizationEventType.LandmarkObjectFireDepartment_Edit, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }

        /// <summary>
        /// Keyed by the fire department record id, with only the deletion timestamp in the payload.
        /// </summary>
        public async Task PublishDeleteFireDepartmentEvent(Guid id, DateTime dateDeleted, Guid siteId)
        {
            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectFireDepartment, SynchronizationEventType.LandmarkObjectFireDepartment_Delete, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }
        #endregion

        #region HAZARDMATERIALS
        /// <summary>
        /// Recipients are resolved from the hazard contract's LandmarkObjectId, and id is the event
        /// key.
        /// </summary>
        public async Task PublishCreateHazardEvent(LandmarkObjectHazardContract addHazardDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<LandmarkObjectHazardContract>(addHazardDataContract, dateCreated);

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(addHazardDataContract.LandmarkObjectId);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectHazard, SynchronizationEventType.LandmarkObjectHazard_Create, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectHazard, SynchronizationEventType.LandmarkObjectHazard_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }
        #endregion

        #region EQUIPMENT
        /// <summary>
        /// Uses the LandmarkObject_Equipment_Add type for create. Recipients come from the
        /// contract's LandmarkObjectId on a Master node.
        /// </summary>
        public async Task PublishCreateEquipmentEvent(AddEditLandmarkObjectEquipmentContract addEquipmentContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<AddEditLandmarkObjectEquipmentContract>(addEquipmentContract, dateCreated);

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(addEquipmentContract.LandmarkObjectId);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectEquipment, SynchronizationEventType.LandmarkObject_Equipment_Add, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectEquipment, SynchronizationEventType.LandmarkObject_Equipment_Add, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        /// <summary>
        /// The same contract type as create is reused, now wrapped as an update and sent without
        /// headers.
        /// </summary>
        public async Task PublishEditEquipmentEvent(AddEditLandmarkObjectEquipmentContract editLandmarkObjectEquipmentContract, Guid id, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<AddEditLandmarkObjectEquipmentContract>(editLandmarkObjectEquipmentContract, dateModified);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectEquipment, SynchronizationEventType.LandmarkObject_Equipment_Edit, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }

        /// <summary>
        /// Delete event keyed by the equipment record id.
        /// </summary>
        public async Task PublishDeleteEquipmentEvent(Guid id, DateTime dateDeleted, Guid siteId)
        {
            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectEquipment, SynchronizationEventType.LandmarkObject_Equipment_Delete, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }

        /// <summary>
        /// Hazard update, emitted without headers on every role.
        /// </summary>
        public async Task PublishUpdateHazardEvent(LandmarkObjectHazardContract updateHazardDataContract, Guid id, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<LandmarkObjectHazardContract>(updateHazardDataContract, dateModified);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectHazard, SynchronizationEventType.LandmarkObjectHazard_Edit, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }

        /// <summary>
        /// Hazard delete, keyed by the hazard record id.
        /// </summary>
        public async Task PublishDeleteHazardEvent(Guid id, DateTime dateDeleted, Guid siteId)
        {
            var contract = new BaseSynchronizationDeleteContract(dateDeleted);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectHazard, SynchronizationEventType.LandmarkObjectHazard_Delete, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }
        #endregion

        #region RESCUE
        /// <summary>
        /// On a Master node the rescue create is limited to clients with access to the parent
        /// object.
        /// </summary>
        public async Task PublishCreateRescueEvent(LandmarkObjectRescueAddEditContract addRescueDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<LandmarkObjectRescueAddEditContract>(addRescueDataContract, dateCreated);
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(addRescueDataContract.LandmarkObjectId);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectRescue, SynchronizationEventType.LandmarkObjectRescue_Create, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectRescue, SynchronizationEventType.LandmarkObjectRescue_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        /// <summary>
        /// Rescue edit, emitted without headers on every role.
        /// </summary>
        public async Task PublishUpdateRescuevent(LandmarkObjectRescueAddEditContract updateRescueDataContract, Guid id, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<LandmarkObjectRescueAddEditContract>(updateRescueDataContract, dateModified);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectRescue, SynchronizationEventType.LandmarkObjectRescue_Edit, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }
        #endregion

        #region PREVENTIVE
        /// <summary>
        /// On a Master node the preventive create is limited to clients with access to the parent
        /// object.
        /// </summary>
        public async Task PublishCreatePreventiveFpEvent(LandmarkObjectPreventiveFPContract savePreventiveFpDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            var contract = new BaseSynchronizationCreateContract<LandmarkObjectPreventiveFPContract>(savePreventiveFpDataContract, dateCreated);
            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(savePreventiveFpDataContract.LandmarkObjectId);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectPreventiveFP, SynchronizationEventType.LandmarkObjectPreventiveFP_Create, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectPreventiveFP, SynchronizationEventType.LandmarkObjectPreventiveFP_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        /// <summary>
        /// Preventive edit, emitted without headers on every role.
        /// </summary>
        public async Task PublishUpdatePreventiveFpEvent(LandmarkObjectPreventiveFPContract savePreventiveFpDataContract, Guid id, DateTime dateModified, Guid siteId)
        {
            var contract = new BaseSynchronizationUpdateContract<LandmarkObjectPreventiveFPContract>(savePreventiveFpDataContract, dateModified);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectPreventiveFP, SynchronizationEventType.LandmarkObjectPreventiveFP_Edit, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }
        #endregion

        #region TASK
        /// <summary>
        /// Attached form files are turned into byte payloads, each paired with the saved-file id
        /// from the attachment result, before the task is wrapped. That pairing throws if the file
        /// count and id count differ, and in that case nothing is emitted.
        /// </summary>
        public async Task PublishCreateTaskEvent(LandmarkObjectManagerTaskFormInputContract addTaskContract, LandmarkObjectManagerTaskAttachmentAddResultContract addAttachmentResultContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            addTaskContract = await PrepareLandmarkObjectManagerTaskFormInputContractFiles(addTaskContract, addAttachmentResultContract);
            var contract = new BaseSynchronizationCreateContract<LandmarkObjectManagerTaskFormInputContract>(addTaskContract, dateCreated);

            if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
            {
                List<string> clientsWithAccess = await GetClinetsWithAccess(addTaskContract.LandmarkObjectId);
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectManagerTask, SynchronizationEventType.LandmarkObjectManagerTask_Create, contract, id, siteId);
                createEvent.Headers = clientsWithAccess;
                await synchronizationEventEmitterService.EmitEvent(createEvent, true);
            }
            else
            {
                var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectManagerTask, SynchronizationEventType.LandmarkObjectManagerTask_Create, contract, id, siteId);
                await synchronizationEventEmitterService.EmitEvent(createEvent);
            }
        }

        public async Task PublishUpdateTaskEvent(LandmarkObjectManagerTaskFormInputContract updateTaskContract, LandmarkObjectManagerTaskAttachmentAddResultContract addAttachmentResultContract, Guid id, DateTime dateModified, Guid siteId)
        {
            // Runs the same file conversion as create, including the count check. The resulting
            // update is then emitted without headers on every role.
            updateTaskContract = await PrepareLandmarkObjectManagerTaskFormInputContractFiles(updateTaskContract, addAttachmentResultContract);
            var contract = new BaseSynchronizationUpdateContract<LandmarkObjectManagerTaskFormInputContract>(updateTaskContract, dateModified);
            var createEvent = PrepareLandmarkObjectEvent(SynchronizationEventCategory.LandmarkObjectManagerTask, SynchronizationEventType.LandmarkObjectManagerTask_Edit, contract, id, siteId);
            await synchronizationEventEmitterService.EmitEvent(createEvent);
        }
        #endregion

        /// <summary>
        /// Thin factory used by every publish method. The constructor receives the type before the
        /// category, the reverse of this method's parameter order.
        /// </summary>
        private BaseSynchronizationEvent PrepareLandmarkObjectEvent(SynchronizationEventCategory eventCategory, SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
        {
            return new BaseSynchronizationEvent(eventType, eventCategory, contract, key, siteId);
        }



        /// <summary>
        /// Pairs each uploaded file with a saved-file id in order and buffers its content into a
        /// byte array. The byte copies go into FilesForSynchronization, and Files is cleared. When
        /// Files is null the contract is returned untouched.
        /// </summary>
        private async Task<LandmarkObjectManagerTaskFormInputContract> PrepareLandmarkObjectManagerTaskFormInputContractFiles(LandmarkObjectManagerTaskFormInputContract contract, LandmarkObjectManagerTaskAttachmentAddResultContract addAttachmentResultContract)
        {
            if (contract.Files != null)
            {
                // If the attachment result or its id list is null, the right side is null and the
                // comparison is true, so the method throws. Different counts also throw, for
                // example 2 files against 3 ids.
                if (contract.Files.Count() != addAttachmentResultContract?.IdsOfSavedFiles?.Count())
                {
                    throw new Exception("Number of files and identifiers are different.");
                }

                // A queue hands out ids in their stored order: the first file gets the first id,
                // the second file the second id, and so on.
                var ids = new Queue<Guid>(addAttachmentResultContract!.IdsOfSavedFiles);
                // Any earlier FilesForSynchronization content is replaced by a new empty
                // collection.
                contract.FilesForSynchronization = [];
                foreach (var formFile in contract.Files)
                {
                    // Each file's whole content is copied into memory, so the event payload grows
                    // with the total size of all attachments.
                    var ms = new MemoryStream();
                    await formFile.CopyToAsync(ms);
                    var fileContract = new FormFileWithIdSynchronizationContract
                    {
                        FileId = ids.Dequeue(),
                        FileName = formFile.FileName,
                        ContentType = formFile.ContentType,
                        Data = ms.ToArray()
                    };
                    contract.FilesForSynchronization.Add(fileContract);
                }

                // Files is cleared so the contract now carries only the byte copies.
                contract.Files = null;
            }

            return contract;
        }


        /// <summary>
        /// Moves the single uploaded file into a FormFileSynchronizationContract holding its name,
        /// content type and bytes, then clears File. With no file, the contract comes back
        /// unchanged.
        /// </summary>
        private async Task<LandmarkObjectDocumentAddContract> PrepareLandmarkObjectDocumentAddContractFile(LandmarkObjectDocumentAddContract contract)
        {
            if (contract.File != null)
            {
                var ms = new MemoryStream();
                // The entire file is read into memory before the event is built.
                await contract.File.CopyToAsync(ms);
                contract.FormFileSynchronizationContract = new FormFileSynchronizationContract
                {
                    FileName = contract.File.FileName,
                    ContentType = contract.File.ContentType,
                    Data = ms.ToArray()
                };
                contract.File = null;
            }

            return contract;
        }
    }
}
