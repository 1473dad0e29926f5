/*
 * Applies synchronization events for landmark object contacts. HandleEvent and ResolveEvent each
 * open a handler scope for the event's session and run the base step. They then route create, edit
 * and delete events through the base class's HandleSingleOperation or ResolveSingleOperation,
 * using a lambda that calls one private method. Only ResolveEvent returns a result, and it returns
 * false for unlisted types. Both paths share the same private methods, so a contact create is
 * skipped on either path when the id already exists. Edits go to the contact service with the
 * contract's DateModified, and deletes use the event key and the contract's DateDeleted.
 */
using EntityEnums = Common.Enums.EntityEnums;
using Common.Enums;
using Contracts.ObjectManagement;
using DomainModel.Entitites;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Handlers
{

    public class LandmarkObjectContactSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObjectContact>, ISynchronizationEventHandler
    {
        /// <summary>
        /// All contact changes go through this service; the repository is only handed to the base
        /// class.
        /// </summary>
        private readonly ILandmarkObjectContactService service;
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        public override EntityEnums.SynchronizationEventCategory EventCategory => EntityEnums.SynchronizationEventCategory.LandmarkObjectContact;

        public LandmarkObjectContactSynchronizationEventHandler(ILandmarkObjectContactService service,
            IRepository<LandmarkObjectContact> repository,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(repository)
        {
            this.service = service;
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        }

        public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.HandleEvent(currentEvent);
                switch (currentEvent.EventType)
                {
                    case EntityEnums.SynchronizationEventType.LandmarkObjectContact_Create:
                        // Create passes false as the last argument while edit and delete pass
                        // true, matching the landmark object base data handler.
                        await HandleSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectContactFormContract>>(currentEvent, async (contract) =>
                        {
                            await HandleCreate(currentEvent, contract);
                        }, false);
                        break;
                    case EntityEnums.SynchronizationEventType.LandmarkObjectContact_Edit:
                        await HandleSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectContactFormContract>>(currentEvent, async (contract) =>
                        {
                            await HandleEdit(contract);
                        }, true);
                        break;
                    case EntityEnums.SynchronizationEventType.LandmarkObjectContact_Delete:
                        await HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, async (contract) =>
                        {
                            await HandleDelete(currentEvent, contract);
                        }, true);
                        break;
                }
            }
        }
        public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.ResolveEvent(currentEvent);

                return currentEvent.EventType switch
                {
                    EntityEnums.SynchronizationEventType.LandmarkObjectContact_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectContactFormContract>>(currentEvent, (a) => a.DateCreated,
                            async (contract) =>
                            {
                                await HandleCreate(currentEvent, contract);
                            }, false),
                    EntityEnums.SynchronizationEventType.LandmarkObjectContact_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectContactFormContract>>(currentEvent, (a) => a.DateModified,
                            async (contract) =>
                            {
                                await HandleEdit(contract);
                            }, true),
                    EntityEnums.SynchronizationEventType.LandmarkObjectContact_Delete => await ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, null,
                        async (contract) =>
                        {
                            await HandleDelete(currentEvent, contract);
                        }, true),
                    _ => false,
                };
            }
        }

        private async Task HandleCreate(BaseSynchronizationEvent currentEvent,
              BaseSynchronizationCreateContract<LandmarkObjectContactFormContract> contract)
        {
            // Unlike the landmark object base data handler's HandleEvent, an existing contact is
            // never turned into an edit here; the create is simply ignored.
            bool exsist = await CheckExistence(currentEvent.Key.Value, true);
            // The event key becomes the id of the new contact, and the contract's DateCreated
            // becomes its creation time.
            if (!exsist) await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
        }

        private async Task HandleEdit(
             BaseSynchronizationUpdateContract<LandmarkObjectContactFormContract> contract)
        {
            // No event key is passed; Edit gets only the form contract and the contract's
            // modification date.
            await service.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
        }

        private async Task HandleDelete(BaseSynchronizationEvent currentEvent,
            BaseSynchronizationDeleteContract contract)
        {
            // Deletion goes through DeleteLandmarkObjectContact, with the event key as the contact
            // id and the contract's DateDeleted as the deletion time.
            await service.DeleteLandmarkObjectContact(currentEvent.Key.Value, contract.DateDeleted);
        }
    }
}
