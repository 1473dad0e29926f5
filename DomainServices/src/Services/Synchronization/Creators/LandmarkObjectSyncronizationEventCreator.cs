/*
 * Builds lists of synchronization events that replay landmark objects and their sub-records
 * (contacts, documents, manager tasks, fire department, hazard, equipment, rescue, preventive fire
 * protection and shares) as create or update events for a synchronization client. The public
 * CreateEvents overloads decide which object ids are visible and whether their data must be
 * masked, then hand off to GetEvents. GetEvents loads the objects with their related data and
 * calls the per-section Get...Event builders. Each builder wraps a contract in a create or update
 * envelope and passes it through PrepareLandmarkObjectEvent. Every GetEvents call starts its list
 * with one site-setting event, and an empty id list passed to it means "no id filter", so callers
 * skip the call when they mean "nothing".
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement.Tasks;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Dto.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Synchronization.Creators;
using Microsoft.EntityFrameworkCore;
using LandmarkObjectContactFormContract = DomainServices.Contracts.ObjectManagement.LandmarkObjectContactFormContract;

namespace Services.Synchronization.Creators
{
    /// <summary>
    /// Holds only the services and repositories injected through the constructor, so the same
    /// instance can build event lists for different clients, department sets or single objects one
    /// after another.
    /// </summary>
    public class LandmarkObjectSyncronizationEventCreator : ILandmarkObjectSyncronizationEventCreator
    {

        /// <summary>
        /// Event storage handed in by the container; the methods below build events and return them
        /// instead of writing to it.
        /// </summary>
        private readonly IMasterEventStorage eventsProvider;
        /// <summary>
        /// Repositories are queried with GetMany and EF Core Include, so their results are
        /// IQueryable and are translated to database queries when materialized.
        /// </summary>
        private IRepository<LandmarkObject> landmarkObjectRepository;
        private IRepository<SynchronizationMasterClient> synchronizationMasterClientRepository;
        private IRepository<LandmarkObjectShare> landmarkObjectShareRepository;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly IUserSessionManager userSessionManager;
        private readonly ILandmarkObjectManagerTaskService landmarkObjectManagerTaskService;
        private readonly ILandmarkObjectContactService landmarkObjectContactService;
        private readonly ILandmarkObjectDocumentFileService landmarkObjectDocumentFileService;

        /// <summary>
        /// Receives all collaborators by injection; nothing is loaded or cached at construction
        /// time.
        /// </summary>
        public LandmarkObjectSyncronizationEventCreator(
            ILandmarkObjectManagerTaskService landmarkObjectManagerTaskService,
            IRepository<LandmarkObject> landmarkObjectRepository, IRepository<SynchronizationMasterClient> synchronizationMasterClientRepository,
            IRepository<LandmarkObjectShare> landmarkObjectShareRepository, ISiteSettingsProvider siteSettingsProvider,
            IUserSessionManager userSessionManager, ILandmarkObjectContactService landmarkObjectContactService,
            ILandmarkObjectDocumentFileService landmarkObjectDocumentFileService, IMasterEventStorage eventsProvider)
        {
            this.landmarkObjectManagerTaskService = landmarkObjectManagerTaskService;
            this.landmarkObjectDocumentFileService = landmarkObjectDocumentFileService;
            this.landmarkObjectContactService = landmarkObjectContactService;
            this.userSessionManager = userSessionManager;
            this.userSessionManager = userSessionManager;
            this.siteSettingsProvider = siteSettingsProvider;
            this.landmarkObjectShareRepository = landmarkObjectShareRepository;
            this.synchronizationMasterClientRepository = synchronizationMasterClientRepository;
            this.landmarkObjectRepository = landmarkObjectRepository;

            this.landmarkObjectRepository = landmarkObjectRepository;
            this.eventsProvider = eventsProvider;
        }

        /// <summary>
        /// Resolves the named master client and splits the landmark objects into those its
        /// departments may see in full and those they get only masked. A blank or unknown client
        /// name yields an empty list with no site-setting event. The returned list can hold events
        /// from two GetEvents calls, each beginning with its own site-setting event.
        /// </summary>
        public async Task<List<BaseSynchronizationEvent>> CreateEvents(string clientName = "", DateTime? startDate = null)
        {
            // Whitespace-only names are treated like empty ones, so no repository query is made
            // for them.
            if (string.IsNullOrWhiteSpace(clientName))             return [];
            
            List<BaseSynchronizationEvent> result = [];

            var allowedDepartments = new List<Guid>();

            var allDepartmentsAccessible = true;


            // The name match is exact, and the first matching client wins if several share a name;
            // AllowedDepartments is eager-loaded because it is read right after.
            var clientQuery = synchronizationMasterClientRepository
                .GetMany(c => c.Name == clientName)
                .Include(c => c.AllowedDepartments);

            var client = await clientQuery.FirstOrDefaultAsync();

            // An unknown client gets no events at all, not even the site-setting event.
            if (client == null) return [];

            // Only clients with department mission access are restricted; for all others
            // allDepartmentsAccessible stays true and allowedDepartments stays empty.
            if (client.UseDepartmentMissionAccess)
            {
                allDepartmentsAccessible = false;

                // A null AllowedDepartments collection is turned into an empty list, which then
                // falls into the "no allowed departments" branch below.
                allowedDepartments = client.AllowedDepartments?.Select(c => c.DepartmentStationId).ToList() ?? [];
            }

            var accessibleLandmarkObjectIds = new List<Guid>();

            // The empty id list passed here means GetEvents applies no id filter, so an
            // unrestricted client receives every landmark object unmasked.
            if (allDepartmentsAccessible)
            {
                return await GetEvents(accessibleLandmarkObjectIds, false, startDate);
            }
            else if (!allowedDepartments.Any())
            {
                // A restricted client with no allowed departments still receives every landmark
                // object, but each one goes through the masking branch of GetEvents (encrypted =
                // true).
                return await GetEvents(accessibleLandmarkObjectIds, true, startDate);
            }

            //  Department has access to landmark objects (in their own lists and / or shares)
            var accessibleQuery = landmarkObjectRepository.GetMany(l =>
                allowedDepartments.Contains(l.DepartmentStationId.Value) ||
                l.DepartmentStationId == null ||
                l.LandmarkObjectShares.Any(share =>
                    allowedDepartments.Contains(share.DepartmentStationId.Value)));

            // Ids are materialized here, before the emptiness check, because an empty list passed
            // to GetEvents would mean all objects. Example: allowed departments {A}; object X
            // owned by A, Y owned by B but shared with A, and Z with no department are all
            // accessible, while W owned by B without a share to A lands in the masked query below.
            accessibleLandmarkObjectIds = accessibleQuery.Select(d => d.Id).ToList();

            // Skipping the call when no object matched keeps GetEvents from treating the empty
            // list as "all objects".
            if (accessibleLandmarkObjectIds.Any())
            {
                // Accessible objects are sent unmasked with all their sub-records.
                var accessibleEvents = await GetEvents(accessibleLandmarkObjectIds, false, startDate);
                result.AddRange(accessibleEvents);
            }

            // Department does not have access to these landmark objects 
            var noAccessQuery = landmarkObjectRepository.GetMany(l =>
                    l.DepartmentStationId != null &&
                    !allowedDepartments.Contains(l.DepartmentStationId.Value) &&
                    !l.LandmarkObjectShares.Any(share => allowedDepartments.Contains(share.DepartmentStationId.Value)));

            // These are objects owned by another department and not shared with any allowed
            // department; objects without a department are never in this set because the
            // accessible query already covers them.
            List<Guid> noAccessLandmarkIds = noAccessQuery.Select(d => d.Id).ToList();

            // Same guard as above: without it an empty list would make GetEvents return every
            // object in masked form.
            if (noAccessLandmarkIds.Any())
            {
                // Masked objects produce only base-data and share events, never contacts,
                // documents, tasks or other sections.
                var noAccessEvents = await GetEvents(noAccessLandmarkIds, true, startDate);
                result.AddRange(noAccessEvents);
            }

            // Accessible events come first, followed by masked ones; each group starts with the
            // site-setting event its GetEvents call added.
            return result;
        }

        /// <summary>
        /// Emits one site-setting event, then, for each selected landmark object, a base-data
        /// create event followed by section events. landmarkObjectIds narrows the selection only
        /// when it is non-empty, startDate keeps only objects created strictly after it, and
        /// encrypted switches to the masked output. Document and task attachment contents are
        /// downloaded one by one, so the run time grows with the number of files.
        /// </summary>
        private async Task<List<BaseSynchronizationEvent>> GetEvents(List<Guid> landmarkObjectIds, bool encrypted, DateTime? startDate)
        {
            List<BaseSynchronizationEvent> events = [];

            // The session's current site id is used only for the site-setting event; object events
            // carry each object's own SiteId.
            var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();
            var settings = await siteSettingsProvider.GetValueAsync(c => c.LandmarkObjectSettings);

            // The current LandmarkObjectSettings value is wrapped with the current UTC time as its
            // timestamp, so it is sent on every call whatever startDate is.
            var synchronizationContract = new BaseSynchronizationDatabaseSiteSettingsSetValueContract<LandmarkObjectSettings>(settings, "LandmarkObjectSettings", DateTime.UtcNow);

            var @event = new BaseSynchronizationEvent(
                eventType: Common.Enums.EntityEnums.SynchronizationEventType.DatabaseSiteSetting_SetValue,
                eventCategory: Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectSiteSetting,
                contract: synchronizationContract,
                key: Guid.Empty,
                siteId: siteId);

            // The site-setting event is always first in the list, even when no landmark object
            // matches the filters.
            events.Add(@event);



            List<LandmarkObject> landmarkObjects = [];

            // The query starts unfiltered; the two optional Where clauses below are the only
            // narrowing applied.
            var query = landmarkObjectRepository.GetMany(l => true);

            // An empty id list adds no filter, which is why callers guard against passing one when
            // they mean no objects.
            if (landmarkObjectIds.Any())
                query = query.Where(l => landmarkObjectIds.Contains(l.Id));

            // The comparison is strict, so an object created exactly at startDate is left out.
            if (startDate.HasValue)
                query = query.Where(l => l.DateCreated > startDate.Value);

            // Eager-loads the navigation properties that the event builders below read, so they
            // are filled when the list is materialized.
            query = query
                .Include(c => c.LandmarkObjectPreventiveFP).ThenInclude(c => c.LandmarkObjectPreventiveFPDistributors)
                .Include(c => c.LandmarkObjectPreventiveFP).ThenInclude(c => c.LandmarkObjectContactPersonIncidents)
                .Include(c=>c.LandmarkObjectManagerTasks).ThenInclude(t=>t.Attachments)
                .Include(c => c.LandmarkObjectRescue).ThenInclude(c => c.LandmarkObjectRescueWards)
                .Include(c => c.LandmarkObjectHazard).ThenInclude(c => c.InnerItems)
                .Include(c => c.LandmarkObjectFireDepartment).ThenInclude(c => c.OtherItems)
                .Include(c => c.LandmarkObjectDocuments)
                .Include(c => c.LandmarkObjectShares)
                .Include(c => c.LandmarkObjectContacts);

            // Runs the query once; everything after this works on the in-memory entities.
            landmarkObjects = query.ToList();

            foreach (var item in landmarkObjects)
            {
                // The input contract is built from the entity first; the masking branch then
                // overwrites fields on this copy only, not on the entity.
                var basedata = new DomainServices.Contracts.ObjectManagement.LandmarkObjectInputContract(item);

                // In masked mode coordinates, the import row number and contact or address text
                // fields are cleared or replaced by a fixed placeholder, and only base data and
                // shares are sent.
                if (encrypted)
                {
                    basedata.MapLatitude = null;
                    basedata.MapLongitude = null;
                    basedata.Fax = "#######";
                    basedata.City = "#######";
                    basedata.CsvImportFileRowNumber = null;
                    basedata.Email = "#######";
                    basedata.MapAddress = "#######";
                    basedata.Notes = "#######";
                    basedata.Phone = "#######";
                    basedata.PostCode = "#######";
                    basedata.StreetAndNumberOrPoi = "#######";
                    basedata.OperatingFileNumber = "#######";

                    // The base-data event carries the masked contract but keeps the real object
                    // id, creation date and site.
                    events.Add(GetCreateBaseDataEvent(basedata, item.Id, item.DateCreated, item.SiteId));

                    // GetShareEvent gathers every share of the object into one contract, and this
                    // loop adds one such event per share, so an object without shares gets no
                    // share event.
                    foreach (LandmarkObjectShare? item4 in item.LandmarkObjectShares)
                        events.Add(GetShareEvent(item));

                }
                else
                {

                    // In full mode the unmasked base-data event is added before any section event.
                    events.Add(GetCreateBaseDataEvent(basedata, item.Id, item.DateCreated, item.SiteId));

                    // Contacts come from the contact service, not from the eager-loaded
                    // collection, and the result is reused below for the preventive fire
                    // protection event.
                    DomainServices.Contracts.ObjectManagement.LandmarkObjectContactsFormDataContract contacts = await landmarkObjectContactService.GetLandmarkObjectContactsForm(item.Id);

                    foreach (LandmarkObjectContactFormContract? item2 in contacts.Contacts)
                    {
                        // Each contact must have an Id; a null Id makes .Value throw and aborts
                        // the whole GetEvents call. The object's creation date is used as the
                        // contact's date.
                        events.Add(GetCreateContactEvent(item2, item2.Id.Value, item.DateCreated, item.SiteId));
                    }

                    foreach (LandmarkObjectDocument? item3 in item.LandmarkObjectDocuments)
                    {
                        // Each document event downloads the document's file content before it is
                        // added.
                        events.Add(await getCreateDocumentEvent(item3));
                    }

                    foreach (LandmarkObjectManagerTask? item3 in item.LandmarkObjectManagerTasks)
                    {
                        // Null task entries are skipped; each non-null task downloads its
                        // attachments inside GetCreateTaskEvent.
                        if (item3 is not null)
                            events.Add(await GetCreateTaskEvent(item3));
                    }

                    // Sections that exist as single records are added only when present, using the
                    // section's own id and creation date as key and timestamp.
                    if (item.LandmarkObjectFireDepartment is not null)
                        events.Add(GetCreateFireDepartmentEvent(GetLandmarkObjectFireDepartmentContract(item), item.LandmarkObjectFireDepartment.Id, item.LandmarkObjectFireDepartment.DateCreated, item.SiteId));

                    if (item.LandmarkObjectHazard is not null)
                        events.Add(GetCreateHazardEvent(GetLandmarkObjectHazardContract(item), item.LandmarkObjectHazard.Id, item.LandmarkObjectHazard.DateCreated, item.SiteId));

                    // A null or empty equipment collection adds no events; otherwise one add event
                    // is added per equipment item.
                    if (item.LandmarkObjectEquipments?.Count > 0)
                    {
                        events.AddRange(item.LandmarkObjectEquipments.Select(equipment =>
                            GetAddEquipmentEvent(GetLandmarkObjectEquipmentContract(equipment), equipment.Id, equipment.DateCreated, siteId: item.SiteId)));
                    }

                    if (item.LandmarkObjectRescue is not null)
                        events.Add(GetCreateRescueEvent(GetLandmarkObjectRescueAddEditContract(item.LandmarkObjectRescue), item.LandmarkObjectRescue.Id, item.LandmarkObjectRescue.DateCreated, item.SiteId));

                    // The preventive fire protection section is sent as an edit event, not a
                    // create event, and embeds the contacts loaded above converted to
                    // LandmarkObjectContactContract; each contact's Id must be non-null here as
                    // well.
                    if (item.LandmarkObjectPreventiveFP is not null)
                        events.Add(GetUpdatePreventiveFpEvent(
                            new DomainServices.Contracts.ObjectManagement.PreventiveFP.LandmarkObjectPreventiveFPContract(item.Id, item.LandmarkObjectPreventiveFP,
                            contacts.Contacts.Select(x => new DomainServices.Contracts.ObjectManagement.LandmarkObjectContactContract
                            {
                                ContactType = x.ContactType,
                                DocumentArchiveFileId = x.DocumentArchiveFileId,
                                DefaultBusinessPhone = x.DefaultBusinessPhone,
                                DocumentArchiveFileCategory = x.DocumentArchiveFileCategory,
                                FirstName = x.FirstName,
                                LastName = x.LastName,
                                Function = x.Function,
                                Id = x.Id.Value,
                                Name = x.Name,
                                Notes = x.Notes,
                                Title = x.Title
                            }).ToList()), item.LandmarkObjectPreventiveFP.Id, item.LandmarkObjectPreventiveFP.DateCreated, item.SiteId));

                    // Share events come last for each object, after all section events.
                    foreach (LandmarkObjectShare? item4 in item.LandmarkObjectShares)
                        events.Add(GetShareEvent(item));

                }
            }

            // Example: one unmasked object with two contacts, one document and a hazard section
            // gives 1 site-setting, 1 base-data, 2 contact, 1 document and 1 hazard event, so 6
            // events.
            return events;
        }

        /// <summary>
        /// Copies one equipment entity into the add/edit contract; a missing Supplied value becomes
        /// the default of its type.
        /// </summary>
        private AddEditLandmarkObjectEquipmentContract GetLandmarkObjectEquipmentContract(LandmarkObjectEquipment equipment)
        {
            return new AddEditLandmarkObjectEquipmentContract
            {
                AdditionalInfo = equipment.AdditionalInfo,
                LandmarkObjectEquipmentId = equipment.Id,
                LandmarkObjectId = equipment.LandmarkObjectId,
                SpecialEquipmentId = equipment.SpecialEquipmentId,
                Supplied = equipment.Supplied.GetValueOrDefault()
            };
        }

        /// <summary>
        /// Builds one share event for the whole object: every share becomes a department entry with
        /// its full-access flag, and the object id is the only entry in ObjectIds.
        /// </summary>
        private BaseSynchronizationEvent GetShareEvent(LandmarkObject item4)
        {
            IList<Contracts.Common.DepartmentShareValueContract> departmentValues = new List<Contracts.Common.DepartmentShareValueContract>();
            Contracts.ObjectManagement.LandmarkObjectShareContract shareData;
            foreach (LandmarkObjectShare? shares in item4.LandmarkObjectShares)
            {
                departmentValues.Add(new Contracts.Common.DepartmentShareValueContract
                {
                    DepartmentStationId = shares.DepartmentStationId!.Value,
                    HasFullAccess = shares.HasFullAccess
                });
            }
            shareData = new Contracts.ObjectManagement.LandmarkObjectShareContract
            {
                ShareContract = new Contracts.ObjectManagement.Share.LandmarkObjectShareFormInputContract
                {
                    DepartmentValues = departmentValues,
                    ObjectIds = new List<Guid> { item4.Id }
                }
            };
            // The event is keyed by the object id and filed under the base-data category with the
            // share event type.
            return new BaseSynchronizationEvent(
                eventType: Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObject_Share,
                eventCategory: Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectBaseData,
                contract: shareData,
                key: item4.Id,
                siteId: item4.SiteId);
        }

        /// <summary>
        /// Builds events for every landmark object owned by or shared with any of the given
        /// departments. A null or empty department list, or a list that matches no object, yields
        /// an empty list without even the site-setting event.
        /// </summary>
        public async Task<List<BaseSynchronizationEvent>> CreateEvents(List<Guid> allowedDepartments, bool encrypted, DateTime? startDate)
        {

            // The null-safe comparison treats both a null list and an empty list as "no
            // departments".
            if (allowedDepartments?.Any() == true)
            {
                List<Guid> landmarkObjectIds = new List<Guid>();

                // Ids of objects shared with any given department; this stays a deferred query
                // until it is combined below.
                var sharedLandmarkIds = landmarkObjectShareRepository.GetMany(c => allowedDepartments.Contains(c.DepartmentStationId.Value)).Select(c => c.LandmarkObjectId);

                // Ids of objects owned by any given department.
                var repositoryLandmarkIds = landmarkObjectRepository.GetMany(l => allowedDepartments.Contains((Guid)l.DepartmentStationId)).Select(d => d.Id).ToList();

                // Distinct removes objects that are both owned by and shared with the given
                // departments. Example: owned {1, 2} and shared {2, 3} give {1, 2, 3}.
                landmarkObjectIds = sharedLandmarkIds.Concat(repositoryLandmarkIds).Distinct().ToList();

                // The guard is needed because an empty list passed to GetEvents would select every
                // landmark object.
                if (landmarkObjectIds.Any())
                {
                    return await GetEvents(landmarkObjectIds, encrypted, startDate);
                }
            }

            // Reached both when no department was given and when none of them owns or shares an
            // object.
            return [];

        }

        /// <summary>
        /// Builds events for one object. The id list always has one entry, so GetEvents filters by
        /// it; an unknown id, or an object created before startDate, still returns the site-setting
        /// event.
        /// </summary>
        public async Task<List<BaseSynchronizationEvent>> CreateEvents(Guid LandmarkObjectId, bool encrypted, DateTime? startDate)
        {
            var list = new List<Guid>() { LandmarkObjectId };
            return await GetEvents(list, encrypted, startDate);
        }

        /// <summary>
        /// Wraps a preventive fire protection contract in an update envelope stamped with
        /// dateModified and keyed by the given id; GetEvents passes the section's creation date as
        /// that value.
        /// </summary>
        public BaseSynchronizationEvent GetUpdatePreventiveFpEvent(
            DomainServices.Contracts.ObjectManagement.PreventiveFP.LandmarkObjectPreventiveFPContract savePreventiveFpDataContract, Guid id, DateTime dateModified, Guid siteId)
        {
            BaseSynchronizationUpdateContract<DomainServices.Contracts.ObjectManagement.PreventiveFP.LandmarkObjectPreventiveFPContract> contract;

            // The update envelope is what makes this an edit event, unlike the create envelopes
            // used by the other section builders.
            contract = new BaseSynchronizationUpdateContract<DomainServices.Contracts.ObjectManagement.PreventiveFP.LandmarkObjectPreventiveFPContract>(savePreventiveFpDataContract, dateModified);
            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectPreventiveFP, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObjectPreventiveFP_Edit, contract, id, siteId);
        }

        /// <summary>
        /// Copies a manager task into its form contract and attaches the contents of its
        /// attachments, then wraps the contract in a create envelope keyed by the task id and
        /// stamped with the task's creation date.
        /// </summary>
        public async Task<BaseSynchronizationEvent> GetCreateTaskEvent(LandmarkObjectManagerTask task)
        {
            DomainServices.Contracts.ObjectManagement.Tasks.LandmarkObjectManagerTaskFormInputContract taskcontract;


            taskcontract = new DomainServices.Contracts.ObjectManagement.Tasks.LandmarkObjectManagerTaskFormInputContract();

            taskcontract.SubSection = task.SubSection;
            taskcontract.SubSectionItemNumber = task.SubSectionItemNumber;
            taskcontract.SubSectionCustomName = task.SubSectionCustomName;
            taskcontract.LandmarkObjectId = task.LandmarkObjectId;
            taskcontract.Note = task.Note;
            taskcontract.Section = task.Section;
            taskcontract.RecipientId = task.RecipientId;
            taskcontract.Status = task.Status;
            taskcontract.Tab = task.Tab;
            // The task's sender is carried in the contract's UserId field.
            taskcontract.UserId = task.SenderId;
            taskcontract.TaskId = task.Id;

            // The file list is always created, so it is empty rather than null when there are no
            // attachments.
            taskcontract.FilesForSynchronization = new();
            if (task.Attachments is not null)
            { 
                foreach (var item in task.Attachments)
                {
                    if (item is not null)
                    {
                        try
                        {
                            // Downloads by the attachment's own Id, while the synchronized entry
                            // below records the attachment's DocumentArchiveFileId.
                            var file = await landmarkObjectManagerTaskService.DownloadAttachment(new DomainServices.Contracts.DocumentArchive.Files.FileLocationContract { FileId = item.Id });

                            // An attachment whose download throws is caught below and left out,
                            // and the loop moves on to the next attachment.
                            taskcontract.FilesForSynchronization.Add(new FormFileWithIdSynchronizationContract
                            {
                                FileId = item.DocumentArchiveFileId,
                                FileName = file.Name,
                                ContentType = file.MimeType,
                                Data = file.Content
                            });
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.Tasks.LandmarkObjectManagerTaskFormInputContract> contract;

            // The task's creation date becomes the envelope timestamp, and its own id and site are
            // used as key and site.
            contract = new BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.Tasks.LandmarkObjectManagerTaskFormInputContract>(taskcontract, task.DateCreated);
            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectManagerTask, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObjectManagerTask_Create, contract, task.Id, task.SiteId);
        }

        /// <summary>
        /// Wraps a rescue contract in a create envelope keyed by the rescue section's id.
        /// </summary>
        public BaseSynchronizationEvent GetCreateRescueEvent(
            DomainServices.Contracts.ObjectManagement.Rescue.LandmarkObjectRescueAddEditContract addRescueDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.Rescue.LandmarkObjectRescueAddEditContract> contract;

            contract = new BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.Rescue.LandmarkObjectRescueAddEditContract>(addRescueDataContract, dateCreated);
            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectRescue, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObjectRescue_Create, contract, id, siteId);
        }

        /// <summary>
        /// Wraps a hazard contract in a create envelope keyed by the hazard section's id.
        /// </summary>
        public BaseSynchronizationEvent GetCreateHazardEvent(DomainServices.Contracts.ObjectManagement.LandmarkObjectHazardContract addHazardDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.LandmarkObjectHazardContract> contract;

            contract = new BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.LandmarkObjectHazardContract>(addHazardDataContract, dateCreated);
            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectHazard, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObjectHazard_Create, contract, id, siteId);
        }

        /// <summary>
        /// Wraps one equipment contract in a create envelope keyed by the equipment id, using the
        /// equipment add event type.
        /// </summary>
        public BaseSynchronizationEvent GetAddEquipmentEvent(AddEditLandmarkObjectEquipmentContract addContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            BaseSynchronizationCreateContract<AddEditLandmarkObjectEquipmentContract> contract;

            contract = new BaseSynchronizationCreateContract<AddEditLandmarkObjectEquipmentContract>(addContract, dateCreated);
            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectEquipment, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObject_Equipment_Add, contract, id, siteId);
        }


        /// <summary>
        /// Maps the object's hazard section; null-safe flags fall back to their default values.
        /// InnerItems is read without a null check on LandmarkObjectHazard, so the object must have
        /// a hazard section, which GetEvents checks before calling this.
        /// </summary>
        private DomainServices.Contracts.ObjectManagement.LandmarkObjectHazardContract GetLandmarkObjectHazardContract(LandmarkObject entity)
        {
            return new DomainServices.Contracts.ObjectManagement.LandmarkObjectHazardContract
            {
                Id = entity.LandmarkObjectHazard?.Id,
                SpecialHazardsNotPresent = entity.LandmarkObjectHazard?.SpecialHazardsNotPresent ?? default,
                SpecialHazardsGeneralHazardSymbol = entity.LandmarkObjectHazard?.SpecialHazardsGeneralHazardSymbol ?? default,
                Gas = entity.LandmarkObjectHazard?.Gas ?? default,
                GasSeeObjectPlan = entity.LandmarkObjectHazard?.GasSeeObjectPlan ?? default,
                GasNotes = entity.LandmarkObjectHazard?.GasNotes,
                Oil = entity.LandmarkObjectHazard?.Oil ?? default,
                OilSeeObjectPlan = entity.LandmarkObjectHazard?.OilSeeObjectPlan ?? default,
                OilNotes = entity.LandmarkObjectHazard?.OilNotes,
                Electricity = entity.LandmarkObjectHazard?.Electricity ?? default,
                ElectricitySeeObjectPlan = entity.LandmarkObjectHazard?.ElectricitySeeObjectPlan ?? default,
                ElectricityNotes = entity.LandmarkObjectHazard?.ElectricityNotes,
                DistrictHeating = entity.LandmarkObjectHazard?.DistrictHeating ?? default,
                HeatingSeeObjectPlan = entity.LandmarkObjectHazard?.HeatingSeeObjectPlan ?? default,
                HeatingNotes = entity.LandmarkObjectHazard?.HeatingNotes,
                AuxiliaryPowerPvPlant = entity.LandmarkObjectHazard?.AuxiliaryPowerPvPlant ?? default,
                AuxiliaryPowerSeeObjectPlan = entity.LandmarkObjectHazard?.AuxiliaryPowerSeeObjectPlan ?? default,
                AuxiliaryPowerNotes = entity.LandmarkObjectHazard?.AuxiliaryPowerNotes,
                FreshWater = entity.LandmarkObjectHazard?.FreshWater ?? default,
                WaterSeeObjectPlan = entity.LandmarkObjectHazard?.WaterSeeObjectPlan ?? default,
                WaterNotes = entity.LandmarkObjectHazard?.WaterNotes,
                LandmarkObjectId = entity.Id,
                InnerItems = entity.LandmarkObjectHazard.InnerItems?.Select(x => new DomainServices.Contracts.ObjectManagement.LandmarkObjectHazardInnerItemContract
                {
                    Id = x.Id,
                    Hazard = x.Hazard,
                    SeeObjectPlan = x.SeeObjectPlan,
                    Notes = x.Notes
                }).ToList()
            };
        }

        /// <summary>
        /// Maps a rescue section and its wards. LandmarkObjectRescueWards must not be null because
        /// Select is called on it directly; the Include in GetEvents loads it.
        /// </summary>
        private DomainServices.Contracts.ObjectManagement.Rescue.LandmarkObjectRescueAddEditContract GetLandmarkObjectRescueAddEditContract(LandmarkObjectRescue x)
        {
            return new DomainServices.Contracts.ObjectManagement.Rescue.LandmarkObjectRescueAddEditContract
            {
                LandmarkObjectId = x.LandmarkObjectId,
                Id = x.Id,
                CareLevel = x.CareLevel,
                Lying = x.Lying,
                Sitting = x.Sitting,
                Wheelchair = x.Wheelchair,
                TemporaryCapacityChangeFirstLevel = x.TemporaryCapacityChangeFirstLevel,
                TemporaryCapacityChangeSecondLevel = x.TemporaryCapacityChangeSecondLevel,
                TemporaryCapacityChangeThirdLevel = x.TemporaryCapacityChangeThirdLevel,
                TemporaryCapacityChangeInvolvedLevel = x.TemporaryCapacityChangeInvolvedLevel,
                Wards = x.LandmarkObjectRescueWards.Select(ward => new DomainServices.Contracts.ObjectManagement.Rescue.LandmarkObjectRescueWardAddEditContract
                {
                    Id = ward.Id,
                    Name = ward.Name,
                    CapacityFirstLevel = ward.CapacityFirstLevel,
                    CapacitySecondLevel = ward.CapacitySecondLevel,
                    CapacityThirdLevel = ward.CapacityThirdLevel,
                    CapacityInvolvedLevel = ward.CapacityInvolvedLevel,
                    IsCPU = ward.IsCPU,
                    IsER = ward.IsER,
                    IsICU = ward.IsICU
                }).ToList()
            };
        }

        /// <summary>
        /// Maps the fire department section with null-safe access on every field, so a missing
        /// section gives a contract whose flags are default values and whose other fields are null.
        /// The result is never null despite the nullable return type.
        /// </summary>
        private DomainServices.Contracts.ObjectManagement.LandmarkObjectFireDepartmentContract? GetLandmarkObjectFireDepartmentContract(LandmarkObject entity)
        {
            return new DomainServices.Contracts.ObjectManagement.LandmarkObjectFireDepartmentContract
            {
                Id = entity.LandmarkObjectFireDepartment?.Id,
                AreaWatchArea = entity.LandmarkObjectFireDepartment?.AreaWatchArea,
                AreaFloors = entity.LandmarkObjectFireDepartment?.AreaFloors,
                ExitProfessionalFireDepartment = entity.LandmarkObjectFireDepartment?.ExitProfessionalFireDepartment,
                ExitVolunteerFireDepartment = entity.LandmarkObjectFireDepartment?.ExitVolunteerFireDepartment,
                ArrivalPlatoon1 = entity.LandmarkObjectFireDepartment?.ArrivalPlatoon1,
                ArrivalPlatoon2 = entity.LandmarkObjectFireDepartment?.ArrivalPlatoon2,
                ArrivalRescue = entity.LandmarkObjectFireDepartment?.ArrivalRescue,
                FacpNotAvailable = entity.LandmarkObjectFireDepartment?.FacpNotAvailable ?? default,
                FacpSeeObjectPlan = entity.LandmarkObjectFireDepartment?.FacpSeeObjectPlan ?? default,
                FacpNumber = entity.LandmarkObjectFireDepartment?.FacpNumber,
                FacpFap = entity.LandmarkObjectFireDepartment?.FacpFap,
                FacpFdios = entity.LandmarkObjectFireDepartment?.FacpFdios,
                FacpNotes = entity.LandmarkObjectFireDepartment?.FacpNotes,
                FdkdNotAvailable = entity.LandmarkObjectFireDepartment?.FdkdNotAvailable ?? default,
                FdkdSeeObjectPlan = entity.LandmarkObjectFireDepartment?.FdkdSeeObjectPlan ?? default,
                FdkdNotes = entity.LandmarkObjectFireDepartment?.FdkdNotes,
                ReleaseElementNotAvailable = entity.LandmarkObjectFireDepartment?.ReleaseElementNotAvailable ?? default,
                ReleaseElementSeeObjectPlan = entity.LandmarkObjectFireDepartment?.ReleaseElementSeeObjectPlan ?? default,
                ReleaseElementNotes = entity.LandmarkObjectFireDepartment?.ReleaseElementNotes,
                WetRiserNotAvailable = entity.LandmarkObjectFireDepartment?.WetRiserNotAvailable ?? default,
                WetRiserSeeObjectPlan = entity.LandmarkObjectFireDepartment?.WetRiserSeeObjectPlan ?? default,
                WetRiserWallHydrantTypeF = entity.LandmarkObjectFireDepartment?.WetRiserWallHydrantTypeF,
                DryRiserNotAvailable = entity.LandmarkObjectFireDepartment?.DryRiserNotAvailable ?? default,
                DryRiserSeeObjectPlan = entity.LandmarkObjectFireDepartment?.DryRiserSeeObjectPlan ?? default,
                DryRiserWithdrawal = entity.LandmarkObjectFireDepartment?.DryRiserWithdrawal,
                DryRiserFeed = entity.LandmarkObjectFireDepartment?.DryRiserFeed,
                SprinklerNotAvailable = entity.LandmarkObjectFireDepartment?.SprinklerNotAvailable ?? default,
                SprinklerSeeObjectPlan = entity.LandmarkObjectFireDepartment?.SprinklerSeeObjectPlan ?? default,
                SprinklerSpz = entity.LandmarkObjectFireDepartment?.SprinklerSpz,
                WaterWithdrawalNotAvailable = entity.LandmarkObjectFireDepartment?.WaterWithdrawalNotAvailable ?? default,
                WaterWithdrawalSeeObjectPlan = entity.LandmarkObjectFireDepartment?.WaterWithdrawalSeeObjectPlan ?? default,
                WaterWithdrawalPublicFireWaterSupply = entity.LandmarkObjectFireDepartment?.WaterWithdrawalPublicFireWaterSupply,
                WaterWithdrawalExtinguishingWaterCistern = entity.LandmarkObjectFireDepartment?.WaterWithdrawalExtinguishingWaterCistern,
                ShevsNotAvailable = entity.LandmarkObjectFireDepartment?.ShevsNotAvailable ?? default,
                ShevsSeeObjectPlan = entity.LandmarkObjectFireDepartment?.ShevsSeeObjectPlan ?? default,
                ShevsNotes = entity.LandmarkObjectFireDepartment?.ShevsNotes,
                OtherNotAvailable = entity.LandmarkObjectFireDepartment?.OtherNotAvailable ?? default,
                LandmarkObjectId = entity.Id,
                OtherItems = entity.LandmarkObjectFireDepartment?.OtherItems?.Select(x => new DomainServices.Contracts.ObjectManagement.LandmarkObjectFireDepartmentOtherItemContract
                {
                    Id = x.Id,
                    Header = x.Header,
                    Notes = x.Notes
                }).ToList()
            };
        }

        /// <summary>
        /// Wraps a fire department contract in a create envelope keyed by the section's id.
        /// </summary>
        public BaseSynchronizationEvent GetCreateFireDepartmentEvent(DomainServices.Contracts.ObjectManagement.LandmarkObjectFireDepartmentContract addFireDepartmentDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.LandmarkObjectFireDepartmentContract> contract;

            contract = new BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.LandmarkObjectFireDepartmentContract>(addFireDepartmentDataContract, dateCreated);
            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectFireDepartment, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObjectFireDepartment_Create, contract, id, siteId);
        }

        /// <summary>
        /// Builds a document create event and downloads the document's file through the document
        /// file service. The file content is put into the synchronization file contract.
        /// LandmarkObjectDocumentTypeId must be set, since .Value throws when it is null.
        /// </summary>
        public async Task<BaseSynchronizationEvent> getCreateDocumentEvent(LandmarkObjectDocument document)
        {
            DomainServices.Contracts.ObjectManagement.Documents.LandmarkObjectDocumentAddContract addDocumentContract;

            addDocumentContract = new DomainServices.Contracts.ObjectManagement.Documents.LandmarkObjectDocumentAddContract();


            addDocumentContract.LandmarkObjectId = document.LandmarkObjectId;
            addDocumentContract.LandmarkObjectDocumentTypeId = document.LandmarkObjectDocumentTypeId.Value;
            addDocumentContract.HasMapAccess = document.HasMapAccess;
            addDocumentContract.Name = document.Name;


            // The download uses the document's DocumentArchiveFileId; an exception thrown here is
            // not caught and ends the whole GetEvents run.
            var file = await landmarkObjectDocumentFileService.DownloadFile(new DomainServices.Contracts.DocumentArchive.Files.FileLocationContract { FileId = document.DocumentArchiveFileId });


            // Name, MIME type and raw content are taken from the downloaded file.
            addDocumentContract.FormFileSynchronizationContract = new FormFileSynchronizationContract
            {

                FileName = file.Name,
                ContentType = file.MimeType,
                Data = file.Content
            };

            addDocumentContract.File = null; // On this step we will not send file inside base64 string, this will break speed

            BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.Documents.LandmarkObjectDocumentAddContract> contract;

            contract = new BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.Documents.LandmarkObjectDocumentAddContract>(addDocumentContract, document.DateCreated);
            // Keyed by the document id and stamped with the document's creation date and site.
            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectDocument, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObjectDocument_Create, contract, document.Id, document.SiteId);
        }

        /// <summary>
        /// Wraps a contact form contract in a create envelope; the caller passes the key and date
        /// because the contract carries no creation date.
        /// </summary>
        public BaseSynchronizationEvent GetCreateContactEvent(DomainServices.Contracts.ObjectManagement.LandmarkObjectContactFormContract addContactDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.LandmarkObjectContactFormContract> contract;

            contract = new BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.LandmarkObjectContactFormContract>(addContactDataContract, dateCreated);
            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectContact, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObjectContact_Create, contract, id, siteId);
        }

        /// <summary>
        /// Wraps the base data of an object, masked or not, in a create envelope keyed by the
        /// object id.
        /// </summary>
        public BaseSynchronizationEvent GetCreateBaseDataEvent(DomainServices.Contracts.ObjectManagement.LandmarkObjectInputContract addBaseDataContract, Guid id, DateTime dateCreated, Guid siteId)
        {
            BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.LandmarkObjectInputContract> contract;

            contract = new BaseSynchronizationCreateContract<DomainServices.Contracts.ObjectManagement.LandmarkObjectInputContract>(addBaseDataContract, dateCreated);

            return PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory.LandmarkObjectBaseData, Common.Enums.EntityEnums.SynchronizationEventType.LandmarkObjectBaseData_Create, contract, id, siteId);
        }

        /// <summary>
        /// Shared final step for the section builders. It takes the category before the type but
        /// passes them to the event constructor in the opposite order, so callers must keep this
        /// parameter order.
        /// </summary>
        private BaseSynchronizationEvent PrepareLandmarkObjectEvent(Common.Enums.EntityEnums.SynchronizationEventCategory eventCategory, Common.Enums.EntityEnums.SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
        {
            return new BaseSynchronizationEvent(eventType, eventCategory, contract, key, siteId);
        }
    }

}
