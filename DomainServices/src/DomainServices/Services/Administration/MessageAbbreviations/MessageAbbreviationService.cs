/*
 * Manages message abbreviation descriptions: listing, adding, editing, deleting, unique-value
 * lookups and export. Add and Edit open a shared data context scope and pass the write to the
 * synchronization subservice, wrapping the caller's sync params with a true flag. DeleteMany
 * removes rows through the repository and then publishes a delete event. GetAll sorts by
 * Abbreviation, while the unique-value and export reads share CreateGetAllQuery, which sorts by
 * Name.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.MessageAbbreviations
{
    public class MessageAbbreviationService : IMessageAbbreviationService
    {
        private readonly IRepository<DomainModel.Entitites.AbbreviationDescription> abbreviationRepository;

        private readonly IAbbreviationDescriptionSynchronizationSubservice synchronizationSubservice;

        private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;

        public MessageAbbreviationService(IRepository<DomainModel.Entitites.AbbreviationDescription> abbreviationRepository, IAbbreviationDescriptionSynchronizationSubservice synchronizationSubservice, IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider)
        {
            this.abbreviationRepository = abbreviationRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        public List<GetMessageAbbreviationContract> GetAll()
        {
            return abbreviationRepository.GetAll()
                .OrderBy(x => x.Abbreviation)
                .Select(a => new GetMessageAbbreviationContract(a)).ToList();
        }

        public async Task<AddOperationResultContract> Add(MessageAbbreviationFormInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = default)
        {
            // The scope is disposed only when the method returns, so it spans the whole subservice
            // call.
            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

            var addedEntity = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));

            // The returned id is that of the entity created by the subservice. Success is always
            // reported with an empty message, because any failure would surface as an exception
            // instead.
            return new AddOperationResultContract(addedEntity.Id, true, "");
        }

        public async Task<OperationResultContract> Edit(MessageAbbreviationFormInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = default)
        {
            // As in Add, the shared scope stays open until the update has completed.
            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();
            await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

            return new OperationResultContract(true, "");
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            // Requested ids with no matching row are simply left out. A repeated id still matches
            // its row only once.
            var abbreviations = abbreviationRepository.GetMany(a => deleteContract.Ids.Contains(a.Id)).ToList();
            abbreviationRepository.DeleteRange(abbreviations);

            // No event is published when nothing matched, for example when every id is unknown.
            // The event carries every requested id from deleteContract and the SiteId of the first
            // entity found. It is stamped with dateDeleted, or with the current UTC time when none
            // is given.
            if (abbreviations.Any())
            {
                await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, abbreviations.First().SiteId);
            }

            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Returns a query that has not yet run, so callers can add filters or projections before
        /// it executes.
        /// </summary>
        private IQueryable<DomainModel.Entitites.AbbreviationDescription> CreateGetAllQuery()
        {
            return abbreviationRepository.GetAll()
                .OrderBy(x => x.Name)
                .ThenBy(x => x.Name);
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // AsNoTracking and the projection to Id and Name keep the read light. Each row then
            // becomes a UniqueValueContract whose value list holds a single element, the name.
            var uniqueValues = await CreateGetAllQuery().AsNoTracking()
                                        .Select(x => new { x.Id, x.Name }).ToListAsync();

            return uniqueValues
                    .Select(x => new UniqueValueContract(x.Id, new List<string> { x.Name }))
                    .ToList();
        }

        public async Task<IList<MessageAbbreviationFormInputContract>> GetEntitesToExport(List<Guid>? entityIds = default)
        {
            var query = CreateGetAllQuery();
            // A null or empty id list means everything is exported. Otherwise only rows whose Id
            // is in the list are returned, still in Name order.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            return await query.Select(s => new MessageAbbreviationFormInputContract(s)).ToListAsync();
        }
    }
}
