/*
 * Manages predefined messages: it adds, edits and deletes them, lists them together with the
 * message types, gives their unique text values and exports them. Add and Edit pass the contract
 * to the synchronization subservice inside a data-context scope with immediate publishing.
 * DeleteMany removes rows through the repository and then publishes a single delete event.
 * CreateGetAllQuery builds the base query ordered by Text, and GetUniqueValues and
 * GetEntitesToExport build on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.PredefinedMessages;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.PredefinedMessages
{
    public class PredefinedMessageService : IPredefinedMessageService
    {
        private readonly IRepository<PredefinedMessage> predefinedMessageRepository;
        private readonly IRepository<MessageType> messageTypeRepository;
        private readonly IPredefinedMessageSynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public PredefinedMessageService(
            IRepository<PredefinedMessage> predefinedMessageRepository,
            IRepository<MessageType> messageTypeRepository,
            IPredefinedMessageSynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.predefinedMessageRepository = predefinedMessageRepository;
            this.messageTypeRepository = messageTypeRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        public async Task<AddOperationResultContract> Add(
            FormPredefinedMessageInputContract addContract,
            SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // The scope covers only the subservice call and is disposed when the block exits, even
            // if Add throws.
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                PredefinedMessage result = await this.synchronizationSubservice.Add(
                    addContract,
                    new SynchronizationCreationParams(
                        syncedEntityParams: syncedEntityParams,
                        publishImmediately: true));

                return new AddOperationResultContract(id: result.Id);
            }
        }

        public async Task<OperationResultContract> Edit(
            FormPredefinedMessageInputContract data,
            SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                 // A null syncedEntityParams is passed through; the updated entity is not read
                 // back.
                 await this.synchronizationSubservice.Update(
                    data,
                    new SynchronizationModificationParams(
                        syncedEntityParams: syncedEntityParams,
                        publishImmediately: true));

                // Success is reported unconditionally after Update; any failure shows up only as
                // an exception.
                return new OperationResultContract(success: true);
            }
        }

        public async Task<OperationResultContract> DeleteMany(
            ListIdsContract deleteContract,
            DateTime? dateDeleted = null)
        {
            // Unknown ids are ignored, and an empty Ids list yields an empty list here.
            List<PredefinedMessage> predefinedMessages = await predefinedMessageRepository.GetMany(
                    x => deleteContract.Ids.Contains(x.Id))
                .ToListAsync();

            // Deletion is attempted even on an empty list.
            await predefinedMessageRepository.DeleteRangeAsync(predefinedMessages);

            // The event goes out only if something was found, yet it lists every requested id;
            // siteId is read from the first loaded message, and a missing dateDeleted becomes the
            // current UTC time.
            if (predefinedMessages.Any())
            {
                await this.synchronizationSubservice.PublishDeleteEvent(
                    contract: deleteContract,
                    dateDeleted: dateDeleted ?? DateTime.UtcNow,
                    siteId: predefinedMessages.First().SiteId);
            }

            // The result is true even when no id matched.
            return new OperationResultContract(success: true);
        }

        public async Task<GridPredefinedMessageContract> GetAll()
        {
            // The MessageType navigation is loaded by its property name so that each contract can
            // read it, and the list is ordered by Text in the query.
            List<GetPredefinedMessageContract> predefinedMessages = await predefinedMessageRepository.GetAll(nameof(PredefinedMessage.MessageType))
                                                                       .OrderBy(x => x.Text)
                                                                       .Select(p => new GetPredefinedMessageContract(p)).ToListAsync();
            // The message types come from a separate query after the messages, holding only types
            // without a DeleteDate, whichever types the listed messages use.
            return new GridPredefinedMessageContract
            {
                PredefinedMessages = predefinedMessages,
                MessageTypes = await GetMessageTypeContract()
            };
        }

        /// <summary>
        /// Soft-deleted types, those with a DeleteDate set, are left out, and Value carries each
        /// type's Id, ordered by Name.
        /// </summary>
        public async Task<List<MessageTypeContract>> GetMessageTypeContract()
        {
            return await messageTypeRepository
                .GetMany(x => x.DeleteDate == null)
                .OrderBy(x => x.Name)
                .Select(x => new MessageTypeContract
                {
                    Value = x.Id,
                    Name = x.Name
                })
                .ToListAsync();
        }

        /// <summary>
        /// The query is returned without being run, so callers can add filters and projections that
        /// still run in the database.
        /// </summary>
        public IQueryable<PredefinedMessage> CreateGetAllQuery()
        {
            return predefinedMessageRepository.GetAll().OrderBy(b => b.Text);
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // Only Id and Text are fetched; each row then becomes a UniqueValueContract whose list
            // holds just that Text, so a message with Text "Delayed" gives an Id paired with
            // ["Delayed"].
            var uniquePredefinedMessages = await this.CreateGetAllQuery()
                .AsNoTracking()
                .Select(x => new
                {
                    x.Id,
                    x.Text
                })
                .ToListAsync();

            return uniquePredefinedMessages.Select(x => new UniqueValueContract(x.Id, new List<string>() { x.Text })).ToList();
        }

        public async Task<IList<FormPredefinedMessageInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            var query = this.CreateGetAllQuery();
            // Null or empty ids export every message, and filtering on top of the base query keeps
            // the Text ordering.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            return await
                query
                .Select(s => new FormPredefinedMessageInputContract(s, true))
                .ToListAsync();
        }
    }
}
