/*
 * Turns shared document archive items into synchronization work for a named client. The client's
 * record decides whether items are gathered for every department or only for its allowed
 * departments. Items that have an access level are sent straight away through the operations
 * service on the General channel. Items with no access level become delete events that are
 * returned to the caller. Both paths remove duplicate items by Id with the comparer at the end of
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Contracts.DocumentArchive;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Synchronization.Creators;
using Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;
using DomainServices.Security.Sessions;
using Microsoft.EntityFrameworkCore;

namespace Services.Synchronization.Creators
{
    public class GeneralDocumentArchiveSyncronizationEventCreator : IGeneralDocumentArchiveSyncronizationEventCreator
    {
        private readonly IUserSessionManager _userSessionManager;
        private readonly IDocumentArchiveShareService _documentArchiveShareService;
        private readonly IDocumentArchiveOperationsService _documentArchiveOperationsService;
        private readonly IRepository<SynchronizationMasterClient> _synchronizationMasterClientRepository;

        public GeneralDocumentArchiveSyncronizationEventCreator(
            IUserSessionManager userSessionManager, IRepository<DocumentArchiveShare> shareRepo,
            IDocumentArchiveShareService documentArchiveShareService, IDocumentArchiveOperationsService documentArchiveOperationsService,
            IRepository<SynchronizationMasterClient> synchronizationMasterClientRepository)
        {
            _userSessionManager = userSessionManager;
            _documentArchiveShareService = documentArchiveShareService;
            _documentArchiveOperationsService = documentArchiveOperationsService;
            _synchronizationMasterClientRepository = synchronizationMasterClientRepository;
        }

        /// <summary>
        /// Resolves the department filter. A null or empty clientName, or a client without
        /// department mission access, leaves allDepartment true and no filter is applied. Otherwise
        /// the client's allowed department station ids are passed on.
        /// </summary>
        public async Task<List<BaseSynchronizationEvent>> CreateEvents(string clientName, DateTime? startDate)
        {
            var events = new List<BaseSynchronizationEvent>();

            var allowedDepartments = new List<Guid>();
            bool allDepartment = true;

            if (!string.IsNullOrEmpty(clientName))
            {
                // Takes the first client with exactly this name and loads AllowedDepartments in
                // the same query, so the station ids can be read below.
                var client = await _synchronizationMasterClientRepository.GetMany(c => c.Name == clientName)
                    .Include(c => c.AllowedDepartments).FirstOrDefaultAsync();

                if (client.UseDepartmentMissionAccess)
                {
                    allDepartment = false;
                    allowedDepartments = client.AllowedDepartments.Select(c => c.DepartmentStationId).ToList();
                }
            }

            // Null and an empty list mean different things downstream. Null asks the share service
            // for all departments. An empty list makes the department loop run zero times, so
            // nothing is sent.
            if (allDepartment)
                return await CreateEvents(null, clientName, startDate);
            else
                return await CreateEvents(allowedDepartments, clientName, startDate);
        }

        /// <summary>
        /// Gathers items that have an access level and forwards startDate to the share service. It
        /// sends each item to clientName and returns the events list unfilled, so callers receive
        /// an empty list.
        /// </summary>
        public async Task<List<BaseSynchronizationEvent>> CreateEvents(List<Guid> departments, string clientName = null,
            DateTime? startDate = null)
        {
            var events = new List<BaseSynchronizationEvent>();
            List<DocumentArchiveShareContract> ids = new List<DocumentArchiveShareContract>();
            if (departments == null)

                ids = await _documentArchiveShareService.GetAllDocumentArchiveIdWithAccessLevelInDepartment(
                    null, startDate);
            else
            {
                foreach (var depId in departments)
                {
                    ids.AddRange(
                        await _documentArchiveShareService.GetAllDocumentArchiveIdWithAccessLevelInDepartment(depId,
                            startDate));
                }
            }

            // An item shared with several departments comes back once per department. For example,
            // D1 and D2 both returning item A give [A, A], which becomes [A], so A is sent only
            // once.
            ids = ids.Distinct(new DocumentArchiveShareContractComparer()).ToList();

            foreach (var id in ids)
            {
                // Sends are awaited one after another. An exception from one send stops the items
                // after it.
                await _documentArchiveOperationsService.SendDocumentArchive(id.Id, id.IsDirectory, 
                    DomainModel.Enums.DocumentArchiveSenderReceiverType.General, new List<string>{clientName});
                
            }

            return events;
        }

        /// <summary>
        /// Mirrors CreateEvents for items with no access level, but returns delete events instead
        /// of sending anything. A null departments list means all departments.
        /// </summary>
        public async Task<List<BaseSynchronizationEvent>> CreateDeleteEvents(List<Guid> departments,
            string clientName = null)
        {
            var events = new List<BaseSynchronizationEvent>();
            // The current session must carry a SiteId, because .Value is read when each event is
            // built. The session is read before any share query runs.
            var siteId = ((await _userSessionManager.GetCurrentUserSession()).SiteId);
            List<DocumentArchiveShareContract> ids = new List<DocumentArchiveShareContract>();
            if (departments == null)

                ids = await _documentArchiveShareService.GetAllDocumentArchiveIdWithNoAccessLevelInDepartment(null);
            else
            {
                foreach (var depId in departments)
                {
                    ids.AddRange(
                        await _documentArchiveShareService.GetAllDocumentArchiveIdWithNoAccessLevelInDepartment(depId));
                }
            }

            ids = ids.Distinct(new DocumentArchiveShareContractComparer()).ToList();
            foreach (var id in ids)
            {
                // The inner contract carries only the id and the directory flag.
                // GetDocumentArchiveEvent wraps it once more before the event is created.
                var contract = new DocumentArchiveOperationContract
                {
                    Contract = new DocumantArchiveBaseSendReceiveContract()
                    {
                        IsDirectory = id.IsDirectory,
                        Id = id.Id
                    },
                    SenderReceiverType = DomainModel.Enums.DocumentArchiveSenderReceiverType.General
                };
                events.Add(GetDocumentArchiveEvent(contract, id.Id, SynchronizationEventType.DocumentArchive_Delete, siteId.Value));
            }

            return events;
        }

        /// <summary>
        /// The given contract is wrapped again inside a new operation contract, so the event
        /// carries an outer and an inner operation contract layer, both General. The item id is passed in two
        /// argument positions.
        /// </summary>
        private BaseSynchronizationEvent GetDocumentArchiveEvent(DocumentArchiveOperationContract contract, Guid id, SynchronizationEventType documentArchiveDelete, Guid siteId)
        {
            var outerContract = new DocumentArchiveOperationContract()
            {
                Contract = contract,
                SenderReceiverType = DomainModel.Enums.DocumentArchiveSenderReceiverType.General
            };
            return new BaseDocumentArchiveSynchronizationEvent(documentArchiveDelete, SynchronizationEventCategory.DocumentArchive, id,
                outerContract, id, null, siteId);
        }
    }
    
    public class DocumentArchiveShareContractComparer : IEqualityComparer<DocumentArchiveShareContract>
    {
        /// <summary>
        /// A null on either side counts as unequal, even when both are null. Two non-null contracts
        /// are equal when their Ids match, whatever their other fields are.
        /// </summary>
        public bool Equals(DocumentArchiveShareContract x, DocumentArchiveShareContract y)
        {
            if (x == null || y == null)
                return false;
            return x.Id.Equals(y.Id);
        }

        public int GetHashCode(DocumentArchiveShareContract obj)
        {
            // Hashes only Id, which keeps it consistent with Equals. A null contract hashes to 0.
            return obj?.Id.GetHashCode() ?? 0;
        }
    }
}
