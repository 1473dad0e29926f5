/*
 * Controls which department stations may see or edit landmark objects, and keeps synchronization
 * clients in step with those rules. Access comes from the current security context. An object
 * owned by the caller's station, or with no owner at all, grants full access; otherwise a share
 * row for that station grants full or read access. Update rewrites each object's share rows inside
 * a transaction scope. On a node in the Client role it then emits per-client object events, split
 * by GetClientWithAccess and GetClientWithNoAccess, and it finally publishes one share event.
 * DeleteRelatedData strips an object's detail records and is reached from share removal on a
 * Master node and from RefreshLandmarkObjectSettings.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Security;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Microsoft.EntityFrameworkCore;
using DomainServices.Contracts.Common;
using Interfaces.Synchronization.Creators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Contracts.Common;
using Contracts.ObjectManagement;
using Contracts.ObjectManagement.Share;
using DomainModel.Common.Entities.Abstractions;
using Interfaces.CommonServices;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.DepartmentStations;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Services.ObjectManagement
{
    /// <summary>
    /// Holds no state beyond the injected repositories and services; every call reads the security
    /// context afresh, so results follow the caller's current station.
    /// </summary>
    public class LandmarkObjectShareService : ILandmarkObjectShareService
    {
        /// <summary>
        /// This repository and the other detail repositories through the contacts one, together
        /// with the contact entry repository, are used only by DeleteRelatedData.
        /// </summary>
        private readonly IRepository<LandmarkObjectPreventiveFPDistributor> _landmarkObjectPreventiveFPDistributorRepo;
        private readonly IRepository<LandmarkObjectContactIncidentPerson> _landmarkObjectContactIncidentPersonRepo;
        private readonly IRepository<LandmarkObjectPreventiveFP> _landmarkObjectPreventiveFPRepo;
        private readonly IRepository<LandmarkObjectManagerTask> _landmarkObjectManagerTasksRepo;
        private readonly IRepository<LandmarkObjectRescueWard> _landmarkObjectRescueWardsRepo;
        private readonly IRepository<LandmarkObjectRescue> _landmarkObjectRescueRepo;
        private readonly IRepository<LandmarkObjectHazardInnerItem> _landmarkObjectHazardInnerItemRepo;
        private readonly IRepository<LandmarkObjectHazard> _landmarkObjectHazardRepo;
        private readonly IRepository<LandmarkObjectFireDepartment> _landmarkObjectFireDepartmentRepo;
        private readonly IRepository<LandmarkObjectFireDepartmentOtherItem> _landmarkObjectFireDepartmentOtherItemRepo;
        private readonly IRepository<LandmarkObjectDocument> _landmarkObjectDocumentsRepo;
        private readonly IRepository<LandmarkObjectContact> _landmarkObjectContactsRepo;
        private readonly IRepository<LandmarkObjectShare> _shareRepo;
        /// <summary>
        /// Links synchronization clients to department stations; both client lookups resolve client
        /// names through these rows.
        /// </summary>
        private readonly IRepository<SynchronizationMasterClientDepartmentStation> _synchronizationMasterClientDepartmentStationRepository;
        private readonly IRepository<DepartmentStation> _departmentStationRepository;
        private readonly IRepository<SynchronizationMasterClient> _synchronizationMasterClient;
        private readonly IRepository<LandmarkObjectContactEntry> _landmarkObjectContactEntryRepo;
        private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
        private readonly ISecurityContextProvider _securityContextProvider;
        private readonly ISynchronizationSettingsService _synchronizationSettingsService;
        private readonly ILandmarkObjectSyncronizationEventCreator _landmarkObjectSyncronizationEventCreator;
        private readonly IRepository<LandmarkObject> _objectRepo;
        /// <summary>
        /// Turns the flat list of stations into the department tree returned by both GetShareForm
        /// overloads.
        /// </summary>
        private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> _treeBuilderService;
        private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;
        private readonly IUserSessionManager _userSessionManager;

        /// <summary>
        /// Only stores the dependencies; no work or validation happens here.
        /// </summary>
        public LandmarkObjectShareService(
            IRepository<LandmarkObjectPreventiveFPDistributor> landmarkObjectPreventiveFPDistributorRepo,
            IRepository<LandmarkObjectContactIncidentPerson> landmarkObjectContactIncidentPersonRepo,
            IRepository<LandmarkObjectPreventiveFP> landmarkObjectPreventiveFPRepo,
            IRepository<LandmarkObjectManagerTask> landmarkObjectManagerTasksRepo,
            IRepository<LandmarkObjectRescueWard> landmarkObjectRescueWardsRepo,
            IRepository<LandmarkObjectRescue> landmarkObjectRescueRepo,
            IRepository<LandmarkObjectHazardInnerItem> landmarkObjectHazardInnerItemRepo,
            IRepository<LandmarkObjectHazard> landmarkObjectHazardRepo,
            IRepository<LandmarkObjectFireDepartment> landmarkObjectFireDepartmentRepo,
            IRepository<LandmarkObjectFireDepartmentOtherItem> landmarkObjectFireDepartmentOtherItemRepo,
            IRepository<LandmarkObjectDocument> landmarkObjectDocumentsRepo,
            IRepository<LandmarkObjectContact> landmarkObjectContactsRepo,
            ISecurityContextProvider securityContextProvider,
            IRepository<LandmarkObjectShare> shareRepo,
            ISynchronizationSettingsService synchronizationSettingsService,
            IRepository<SynchronizationMasterClient> synchronizationMasterClient,
            IRepository<LandmarkObjectContactEntry> landmarkObjectContactEntryRepo,
            IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository,
            IRepository<DepartmentStation> departmentStationRepository,
            IUserSessionManager userSessionManager,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILandmarkObjectSyncronizationEventCreator landmarkObjectSyncronizationEventCreator,
            IRepository<LandmarkObject> objectRepo)
        {
            _landmarkObjectPreventiveFPDistributorRepo = landmarkObjectPreventiveFPDistributorRepo;
            _landmarkObjectContactIncidentPersonRepo = landmarkObjectContactIncidentPersonRepo;
            _landmarkObjectPreventiveFPRepo = landmarkObjectPreventiveFPRepo;
            _landmarkObjectManagerTasksRepo = landmarkObjectManagerTasksRepo;
            _landmarkObjectRescueWardsRepo = landmarkObjectRescueWardsRepo;
            _landmarkObjectRescueRepo = landmarkObjectRescueRepo;
            _landmarkObjectHazardInnerItemRepo = landmarkObjectHazardInnerItemRepo;
            _landmarkObjectHazardRepo = landmarkObjectHazardRepo;
            _landmarkObjectFireDepartmentRepo = landmarkObjectFireDepartmentRepo;
            _landmarkObjectFireDepartmentOtherItemRepo = landmarkObjectFireDepartmentOtherItemRepo;
            _landmarkObjectDocumentsRepo = landmarkObjectDocumentsRepo;
            _landmarkObjectContactsRepo = landmarkObjectContactsRepo;
            _securityContextProvider = securityContextProvider;
            _shareRepo = shareRepo;
            _synchronizationSettingsService = synchronizationSettingsService;
            _synchronizationMasterClient = synchronizationMasterClient;
            _landmarkObjectContactEntryRepo = landmarkObjectContactEntryRepo;
            _synchronizationMasterClientDepartmentStationRepository = synchronizationMasterClientDepartmentStationRepository;
            _departmentStationRepository = departmentStationRepository;
            _userSessionManager = userSessionManager;
            _dataContextProvider = dataContextProvider;
            _treeBuilderService = treeBuilderService;
            _synchronizationEventEmitterService = synchronizationEventEmitterService;
            _landmarkObjectSyncronizationEventCreator = landmarkObjectSyncronizationEventCreator;
            _objectRepo = objectRepo;
        }

        /// <summary>
        /// Uses the station from the current security context; a context without a station gets
        /// full access to every object without any lookup.
        /// </summary>
        public async Task<EShareAccessType?> GetAccessLevel(Guid landmarkObjectId)
        {
            var securityContext = _securityContextProvider.Get();
            if (securityContext.DepartmentStationId != null)
                return await GetAccessLevel(landmarkObjectId, securityContext.DepartmentStationId.Value);
            else
                return EShareAccessType.Full;
        }
        /// <summary>
        /// Stamps the object with the caller's station, overwriting any existing value, and writes
        /// null when the context has no station; nothing is saved here.
        /// </summary>
        public void FillDepartmentStationId(LandmarkObject landmarkObject)
        {
            var securityContext = _securityContextProvider.Get();
            landmarkObject.DepartmentStationId = securityContext.DepartmentStationId;
        }

        /// <summary>
        /// Narrows a query before it runs, so the condition becomes part of the database query
        /// rather than an in-memory filter.
        /// </summary>
        public IQueryable<LandmarkObject> FilterByShare(IQueryable<LandmarkObject> query)
        {
            var securityContext = _securityContextProvider.Get();
            var departmentId = securityContext.DepartmentStationId;
            // A caller without a station sees every object.
            if (departmentId == null)
                return query;
            // Keeps objects with no owning station, objects owned by the caller's station, and
            // objects shared with it in either access mode; for example, station S sees an object
            // owned by T only if a share row links that object to S.
            return query
                .Where(n =>
                    !n.DepartmentStationId.HasValue ||
                    n.DepartmentStationId == departmentId ||
                    n.LandmarkObjectShares.Any(share => share.DepartmentStationId == departmentId)
            );
        }

        /// <summary>
        /// Builds the share dialog for one object: the caller's access decides IsReadOnly, and the
        /// object's current shares become the preselected values.
        /// </summary>
        public async Task<LandmarkObjectShareFormContract> GetShareForm(Guid landmarkObjectId)
        {
            var accessLevel = await GetAccessLevel(landmarkObjectId);
            // Only stations with no DeleteDate are offered, sorted by Abbreviation before the tree
            // is built.
            var departments = await _departmentStationRepository.GetMany(e => e.DeleteDate == null).OrderBy(d => d.Abbreviation).ToListAsync();
            var shares = await _shareRepo.GetMany(e => e.LandmarkObjectId == landmarkObjectId).ToListAsync();

            // The owning station is loaded separately so the form can show it apart from the
            // shares; an unknown object id yields null here.
            var mainDepartment = await _objectRepo.GetAll().Where(n => n.Id == landmarkObjectId).Select(n => n.DepartmentStationId).SingleOrDefaultAsync();
            var departmentsContract = _treeBuilderService.Build(departments);
            // Read access and no access both give a read-only form; share rows without a station
            // are dropped because the contract needs a non-null station id.
            return new LandmarkObjectShareFormContract
            {
                MainDepartmentStationId = mainDepartment,
                Departments = departmentsContract,
                IsReadOnly = accessLevel.Value != EShareAccessType.Full,
                DepartmentValues = shares
                    .Where(x => x.DepartmentStationId != null)
                    .Select(x => new DepartmentShareValueContract
                    {
                        HasFullAccess = x.HasFullAccess,
                        DepartmentStationId = x.DepartmentStationId.Value
                    })
                    .ToList()
            };
        }

        /// <summary>
        /// Form for a case with no chosen object: only the department tree, with no owner, no
        /// preselected values and no read-only flag.
        /// </summary>
        public async Task<LandmarkObjectShareFormContract> GetShareForm()
        {
            var departments = await _departmentStationRepository.GetMany(e => e.DeleteDate == null).OrderBy(d => d.Abbreviation).ToListAsync();
            var departmentsContract = _treeBuilderService.Build(departments);
            return new LandmarkObjectShareFormContract
            {
                Departments = departmentsContract
            };
        }

        /// <summary>
        /// Applies one set of station shares to every listed object, then propagates the change to
        /// synchronization targets.
        /// </summary>
        public async Task<OperationResultContract> Update(LandmarkObjectShareFormInputContract shareContract, bool fromEvent = false)
        {
            // A null or empty id list fails at once with an empty message and touches nothing.
            if (shareContract.ObjectIds == null || shareContract.ObjectIds.Count <= 0)
            {
                return (new OperationResultContract(false, ""));
            }

            // All objects are rewritten inside this one scope, while each per-object call opens
            // its own inner scope as well.
            await using var scope = _dataContextProvider.CreateTransactionScope();
            {
                foreach (var item in shareContract.ObjectIds)
                {
                    // ToList hands each object a fresh copy, since the per-object method reassigns
                    // and deduplicates the list it receives.
                    await Update(item, shareContract.DepartmentValues.ToList(), fromEvent);
                }
                await scope.CommitAsync();
            }
            // Only a node in the Client role sends per-client object events; other roles go
            // straight to the share event.
            if (_synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Client)
            {
                foreach (var item in shareContract.ObjectIds)
                {
                    // Clients that may hold the object get events created with false as the second
                    // argument, each event addressed to one client by setting CustomClientName.
                    var clients = await GetClientWithAccess(item);
                    foreach (var clientname in clients)
                    {
                        var events = await _landmarkObjectSyncronizationEventCreator.CreateEvents(item, false, null);
                        foreach (var e in events)
                        {
                            e.CustomClientName = clientname;
                            await _synchronizationEventEmitterService.EmitEvent(e);
                        }
                    }

                    // Department-restricted clients with no link to the object's stations get
                    // events created with true instead, also addressed one client at a time.
                    var clients2 = await GetClientWithNoAccess(item);
                    foreach (var clientname in clients2)
                    {
                        var events = await _landmarkObjectSyncronizationEventCreator.CreateEvents(item, true, null);
                        foreach (var e in events)
                        {
                            e.CustomClientName = clientname;
                            await _synchronizationEventEmitterService.EmitEvent(e);
                        }
                    }
                }
            }
            // The whole input, all object ids included, is wrapped as the payload of the share
            // event.
            var m = new LandmarkObjectShareContract
            {
                ShareContract = shareContract
            };


            // Only the first object id keys the single event published for the whole batch; the
            // list was already checked to be non-empty above.
            var firstObjectId = shareContract.ObjectIds.FirstOrDefault();
            await PublishShareLandMarkEvent(m, firstObjectId, DateTime.UtcNow);

            return new OperationResultContract(true, "");
        }
        /// <summary>
        /// Rewrites one object's share rows to match departmentValues: matching rows are updated,
        /// the rest are removed, and missing ones are added.
        /// </summary>
        private async Task<OperationResultContract> Update(Guid landmarkObjectId, List<DepartmentShareValueContract> departmentValues, bool fromEvent)
        {
            var access = await GetAccessLevel(landmarkObjectId);
            // A call marked as coming from an event skips the access check, so the change applies
            // whatever the local caller's rights are.
            if (access != EShareAccessType.Full && !fromEvent)
            {
                return new OperationResultContract(false, "Access denied");
            }
            var securityContext = _securityContextProvider.Get();
            var departmentStationId = securityContext.DepartmentStationId;

            var landmarkObject = _objectRepo.GetFirstOrDefault(l => l.Id == landmarkObjectId);
            // An object with no owner is claimed by the caller's station, with DateModified set,
            // before its shares change; this save happens outside the scope opened below.
            if (!landmarkObject.DepartmentStationId.HasValue && departmentStationId.HasValue)
            {
                var modified = DateTime.UtcNow;
                landmarkObject.DepartmentStationId = departmentStationId;
                landmarkObject.DateModified = modified;
                await _objectRepo.UpdateAsync(landmarkObject);
            }

            await using var scope = _dataContextProvider.CreateTransactionScope();
            {
                // Keeps the first entry per station so ToDictionary cannot throw on duplicate
                // keys; for example, entries A full, A read and B read become A full and B read.
                departmentValues = departmentValues.
                    GroupBy(obj => obj.DepartmentStationId).
                    Select(group => group.First()).
                    ToList();
                var departments = departmentValues
                    .ToDictionary(d => d.DepartmentStationId);
                // Loads every existing share of the object, including rows without a station,
                // which always fall to the delete branch.
                var shares = await _shareRepo.GetMany(e => e.LandmarkObjectId == landmarkObjectId).ToListAsync();

                foreach (var share in shares)
                {
                    // Example: existing shares A and C with input A and B update A, delete C, and
                    // leave B in the dictionary to be added below.
                    if (share.DepartmentStationId.HasValue && departments.TryGetValue(share.DepartmentStationId.Value, out var department))
                    {
                        share.HasFullAccess = department.HasFullAccess;
                        await _shareRepo.UpdateAsync(share);
                        // Removing the matched station leaves in the dictionary only stations that
                        // still need a new row.
                        departments.Remove(share.DepartmentStationId.Value);
                    }
                    else
                    {
                        await _shareRepo.DeleteAsync(share);
                        // On a Master node, losing a share also strips the object's detail data by
                        // its id; the object row and its remaining shares stay.
                        if (_synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
                        { await DeleteRelatedData(share.LandmarkObjectId); }
                    }
                }
                //// Добавление новых Shares
                foreach (var department in departments)
                {
                    // Each station still in the dictionary had no share yet and gets one with the
                    // requested access.
                    var newShare = new LandmarkObjectShare
                    {
                        LandmarkObjectId = landmarkObjectId,
                        DepartmentStationId = department.Key,
                        HasFullAccess = department.Value.HasFullAccess
                    };
                    await _shareRepo.AddAsync(newShare);
                }
                await scope.CommitAsync();
            }
            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Deletes everything hanging off one object, except the object itself and its shares.
        /// </summary>
        private async Task DeleteRelatedData(Guid landmarkObjectId)
        {
            // Loads the object with every detail collection eagerly so the deletes below see the
            // full graph; an unknown id gives null, and then every check below fails and nothing
            // is deleted.
            var landmarkObject = _objectRepo.GetMany(l => l.Id == landmarkObjectId)
                .Include(c => c.LandmarkObjectPreventiveFP).ThenInclude(cc => cc.LandmarkObjectPreventiveFPDistributors)
                .Include(c => c.LandmarkObjectPreventiveFP).ThenInclude(cc => cc.LandmarkObjectContactPersonIncidents)
                .Include(c => c.LandmarkObjectManagerTasks)
                .Include(c => c.LandmarkObjectRescue).ThenInclude(cc => cc.LandmarkObjectRescueWards)
                .Include(c => c.LandmarkObjectHazard).ThenInclude(cc => cc.InnerItems)
                .Include(c => c.LandmarkObjectFireDepartment).ThenInclude(cc => cc.OtherItems)
                .Include(c => c.LandmarkObjectDocuments)
                .Include(c => c.LandmarkObjectContacts).ThenInclude(cc => cc.LandmarkObjectContactIncidentPersons)
                .Include(c => c.LandmarkObjectContacts).ThenInclude(cc => cc.LandmarkObjectContactEntries)
                .FirstOrDefault();

            // Children are deleted before the record that owns them: distributors and incident
            // persons before the preventive FP record, wards before the rescue record, inner items
            // before the hazard, and other items before the fire department record.
            if (landmarkObject?.LandmarkObjectPreventiveFP?.LandmarkObjectPreventiveFPDistributors != null)
                await _landmarkObjectPreventiveFPDistributorRepo.DeleteRangeAsync(landmarkObject.LandmarkObjectPreventiveFP.LandmarkObjectPreventiveFPDistributors);
            if (landmarkObject?.LandmarkObjectPreventiveFP?.LandmarkObjectContactPersonIncidents != null)
                await _landmarkObjectContactIncidentPersonRepo.DeleteRangeAsync(landmarkObject.LandmarkObjectPreventiveFP.LandmarkObjectContactPersonIncidents);
            if (landmarkObject?.LandmarkObjectPreventiveFP != null)
                await _landmarkObjectPreventiveFPRepo.DeleteAsync(landmarkObject.LandmarkObjectPreventiveFP);
            if (landmarkObject?.LandmarkObjectManagerTasks != null)
                await _landmarkObjectManagerTasksRepo.DeleteRangeAsync(landmarkObject.LandmarkObjectManagerTasks);
            if (landmarkObject?.LandmarkObjectRescue?.LandmarkObjectRescueWards != null)
                await _landmarkObjectRescueWardsRepo.DeleteRangeAsync(landmarkObject.LandmarkObjectRescue.LandmarkObjectRescueWards);
            if (landmarkObject?.LandmarkObjectRescue != null)
                await _landmarkObjectRescueRepo.DeleteAsync(landmarkObject.LandmarkObjectRescue);
            if (landmarkObject?.LandmarkObjectHazard?.InnerItems != null)
                await _landmarkObjectHazardInnerItemRepo.DeleteRangeAsync(landmarkObject.LandmarkObjectHazard.InnerItems);
            if (landmarkObject?.LandmarkObjectHazard != null)
                await _landmarkObjectHazardRepo.DeleteAsync(landmarkObject.LandmarkObjectHazard);
            if (landmarkObject?.LandmarkObjectFireDepartment?.OtherItems != null)
                await _landmarkObjectFireDepartmentOtherItemRepo.DeleteRangeAsync(landmarkObject.LandmarkObjectFireDepartment.OtherItems);
            if (landmarkObject?.LandmarkObjectFireDepartment != null)
                await _landmarkObjectFireDepartmentRepo.DeleteAsync(landmarkObject.LandmarkObjectFireDepartment);
            if (landmarkObject?.LandmarkObjectDocuments != null)
                await _landmarkObjectDocumentsRepo.DeleteRangeAsync(landmarkObject.LandmarkObjectDocuments);
            // Each contact's entries and incident persons are deleted first, then all contacts go
            // in one range delete.
            if (landmarkObject?.LandmarkObjectContacts != null)
            {
                foreach (var contact in landmarkObject.LandmarkObjectContacts)
                {
                    if (contact?.LandmarkObjectContactEntries != null)
                        await _landmarkObjectContactEntryRepo.DeleteRangeAsync(contact.LandmarkObjectContactEntries);
                    if (contact?.LandmarkObjectContactIncidentPersons != null)
                        await _landmarkObjectContactIncidentPersonRepo.DeleteRangeAsync(contact.LandmarkObjectContactIncidentPersons);
                }
                await _landmarkObjectContactsRepo.DeleteRangeAsync(landmarkObject.LandmarkObjectContacts);
            }
        }

        /// <summary>
        /// Names every sync client that may receive the object: all clients not limited by
        /// department access, plus clients linked to the owning station or to any station the
        /// object is shared with.
        /// </summary>
        public async Task<List<string>> GetClientWithAccess(Guid landmarkObjectId)
        {
            var allClients = _synchronizationMasterClient.GetAll().Select(x => x.Name).ToList();
            List<string> result = new List<string>();
            var fullAccessClients = _synchronizationMasterClient.GetMany(x => x.UseDepartmentMissionAccess == false).Select(x => x.Name).ToList();
            result.AddRange(fullAccessClients);


            var objectF = await _objectRepo.GetFirstOrDefaultAsync(a => a.Id == landmarkObjectId);
            var depId = objectF?.DepartmentStationId;


            // Station ids of all share rows for the object, which can include null for rows
            // without a station.
            var AccessDep = await _shareRepo.GetAll().Where(n => n.LandmarkObjectId == landmarkObjectId)
                .Select(a => a.DepartmentStationId).ToListAsync();
            var departmentIds = AccessDep;
            // The owning station counts as well as the shared ones.
            if (depId != null)
                departmentIds.Add(depId);

            // Example: owner T and a share to S collect every client linked to T or to S; a client
            // linked to both appears twice until Distinct.
            var res = await _synchronizationMasterClientDepartmentStationRepository
                .GetMany(c => departmentIds.Contains(c.DepartmentStationId))
                .Select(s => s.SynchronizationMasterClient.Name).ToListAsync();
            result.AddRange(res);
            // Distinct also merges a full-access client that is linked to one of the stations too.
            result = result.Distinct().ToList();
            return result;
        }
        /// <summary>
        /// Names the department-restricted clients that are linked to none of the object's
        /// stations; clients with UseDepartmentMissionAccess false never appear here.
        /// </summary>
        public async Task<List<string>> GetClientWithNoAccess(Guid landmarkObjectId)
        {
            List<string> result = new List<string>();
            var allClients = _synchronizationMasterClient.GetAll().Select(x => x.Name).ToList();
            // Starts from every client with UseDepartmentMissionAccess true; the linked ones are
            // removed below.
            var departmentAccessClients = _synchronizationMasterClient.GetMany(x => x.UseDepartmentMissionAccess == true).Select(x => x.Name).ToList();


            var objectF = await _objectRepo.GetFirstOrDefaultAsync(a => a.Id == landmarkObjectId);
            var depId = objectF?.DepartmentStationId;


            var AccessDep = await _shareRepo.GetAll().Where(n => n.LandmarkObjectId == landmarkObjectId)
                .Select(a => a.DepartmentStationId).ToListAsync();

            var departmentIds = AccessDep;
            if (depId != null)
                departmentIds.Add(depId);
            var res = await _synchronizationMasterClientDepartmentStationRepository
                .GetMany(c => departmentIds.Contains(c.DepartmentStationId))
                .Select(s => s.SynchronizationMasterClient.Name).ToListAsync();
            // List.Remove drops one occurrence per linked name, and names absent from the list are
            // ignored, so a restricted client with any link ends up only in GetClientWithAccess.
            foreach (var x in res)
            {
                departmentAccessClients.Remove(x);
            }
            foreach (var x in departmentAccessClients)
            {
                result.Add(x);

            }

            result = result.Distinct().ToList();
            return result;
        }
        /// <summary>
        /// Moves each listed object to a new owning station, but only when the caller has full
        /// access to all of them.
        /// </summary>
        public async Task<OperationResultContract> ChangeMainDepartment(LandmarkObjectChangeDepartmentContract changeContract)
        {
            // Every id is checked before any change, so one denied object fails the whole request
            // with nothing written.
            foreach (var objectId in changeContract.Ids)
            {
                var access = await GetAccessLevel(objectId);
                if (access != EShareAccessType.Full)
                {
                    return new OperationResultContract(false, "Access denied");
                }
            }
            foreach (var objectId in changeContract.Ids)
            {
                var landmarkObject = await _objectRepo.GetSingleByIdAsync(objectId);
                var modified = DateTime.UtcNow;
                // Objects already owned by the target station are left untouched and keep their
                // DateModified; share rows are not changed in either branch.
                if(landmarkObject.DepartmentStationId == changeContract.NewDepartmentStationId)
                {
                    
                }
                else
                {
                    landmarkObject.DepartmentStationId = changeContract.NewDepartmentStationId;
                    landmarkObject.DateModified = modified;
                    await _objectRepo.UpdateAsync(landmarkObject);
                }
                
            }
            return new OperationResultContract(true, "");
        }
        /// <summary>
        /// Resolves access for a given station without consulting the security context.
        /// </summary>
        public async Task<EShareAccessType?> GetAccessLevel(Guid landmarkObjectId, Guid departmentStationId)
        {
            var landmarkObject = _objectRepo.GetFirstOrDefault(l => l.Id == landmarkObjectId);
            // The owning station, or an object with no owner, gives full access before any share
            // lookup.
            if (landmarkObject.DepartmentStationId == departmentStationId ||
                landmarkObject.DepartmentStationId == null)
                return EShareAccessType.Full;
            // SingleOrDefault expects at most one share row for this object and station pair.
            var fullAccess = await _shareRepo.GetAll().Where(n => n.LandmarkObjectId == landmarkObjectId && n.DepartmentStationId == departmentStationId).Select(n => n.HasFullAccess).SingleOrDefaultAsync();
            // A null result maps to None, true to Full, and false to Read.
            return fullAccess == null ? EShareAccessType.None : fullAccess == true ? EShareAccessType.Full : EShareAccessType.Read;
        }

        /// <summary>
        /// Publishes one LandmarkObject_Share event in the base data category, carrying the share
        /// contract and tagged with the current session's site id.
        /// </summary>
        private async System.Threading.Tasks.Task PublishShareLandMarkEvent(
            LandmarkObjectShareContract shareContract, Guid id, DateTime dateCreated)
        {
            // The site id comes from the current user session and may be null.
            Guid? siteId = (await _userSessionManager.GetCurrentUserSession()).SiteId;
            var shareEvent = new BaseSynchronizationEvent(
                SynchronizationEventType.LandmarkObject_Share,
                SynchronizationEventCategory.LandmarkObjectBaseData,
                shareContract, id, siteId: siteId != null ? siteId.Value : null);
            await _synchronizationEventEmitterService.EmitEvent(shareEvent, false);
        }

        /// <summary>
        /// Removes the detail data of every object whose owning station is not in the given list
        /// and that is not shared with any station in it, so a client limited to those stations
        /// keeps only objects it may hold.
        /// </summary>
        public async Task RefreshLandmarkObjectSettings(SynchronizationSetClientMissionAccessContract contract)
        {
            // Selects only ids; an object qualifies when its owner is outside the list and none of
            // its shares names a listed station.
            var LandmarkIds =_objectRepo.GetMany(l=>!contract.DepartmentStationsIds.Contains(l.DepartmentStationId.Value)
                && !l.LandmarkObjectShares.Any(s => s.DepartmentStationId.HasValue && contract.DepartmentStationsIds.Contains(s.DepartmentStationId.Value))).Select(l=>l.Id).ToList();
            // Each object goes through DeleteRelatedData separately, which reloads its graph; the
            // objects themselves and their shares remain.
            foreach(var item in LandmarkIds)
            {
                await DeleteRelatedData(item);
            }
            
        }
    }
}
