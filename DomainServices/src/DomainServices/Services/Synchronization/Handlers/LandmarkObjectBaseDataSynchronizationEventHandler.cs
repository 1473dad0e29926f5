/*
 * Applies synchronization events for landmark objects' base data and sharing through two entry
 * points with the same shape. Each opens a handler scope for the event's session, runs the base
 * step, then maps the event type to a lambda wrapped in HandleSingleOperation or
 * ResolveSingleOperation from the base class. Those base methods receive the contract type and a
 * boolean flag that is false only for create. When resolving, they also receive a date selector:
 * DateCreated for create, DateModified for edit, and none for delete and share. The lambdas call
 * the data service for create, edit and delete and the share service for sharing, using the event
 * key as the object's id.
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
using DomainServices.Services.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class LandmarkObjectBaseDataSynchronizationEventHandler : BaseEntitySynchronizationEventHandler<LandmarkObject>, ISynchronizationEventHandler
    {
        /// <summary>
        /// Handles adding, editing and deleting the object itself; sharing goes through
        /// landmarkObjectShareService instead.
        /// </summary>
        private readonly ILandmarkObjectDataService service;
        private readonly ILandmarkObjectShareService landmarkObjectShareService;
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        public override EntityEnums.SynchronizationEventCategory EventCategory => EntityEnums.SynchronizationEventCategory.LandmarkObjectBaseData;

        public LandmarkObjectBaseDataSynchronizationEventHandler(
            ILandmarkObjectShareService landmarkObjectShareService,
            ILandmarkObjectDataService service,
            IRepository<LandmarkObject> repository,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
            : base(repository)
        {
            this.landmarkObjectShareService = landmarkObjectShareService;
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
                    case EntityEnums.SynchronizationEventType.LandmarkObjectBaseData_Create:
                        // Create passes false to HandleSingleOperation while the other three cases
                        // pass true, and this is the only difference in how the base wrapper is
                        // called.
                        await HandleSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectInputContract>>(currentEvent, async (contract) =>
                        {
                            // On the handling path, a create for an id that already exists becomes
                            // an edit that uses the creation date as the modification date, so the
                            // incoming data still overwrites the local copy.
                            if (await CheckExistence(currentEvent.Key.Value, true))
                            {
                                await service.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateCreated));
                                return;
                            }

                            // The event key, not a newly made id, is given to Add as the object's
                            // id.
                            await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
                        }, false);
                        break;
                    case EntityEnums.SynchronizationEventType.LandmarkObjectBaseData_Edit:
                        await HandleSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectInputContract>>(currentEvent, async (contract) =>
                        {
                            await HandleEdit(contract);
                        }, true);
                        break;
                    case EntityEnums.SynchronizationEventType.LandmarkObjectBaseData_Delete:
                        await HandleSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, async (contract) =>
                        {
                            await HandleDelete(currentEvent, contract);
                        }, true);
                        break;

                    case EntityEnums.SynchronizationEventType.LandmarkObject_Share:
                        await HandleSingleOperation<LandmarkObjectShareContract>(currentEvent, async (contract) =>
                        {
                            await HandleShare(currentEvent, contract);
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

                // Event types that are not listed return false.
                return currentEvent.EventType switch
                {
                    EntityEnums.SynchronizationEventType.LandmarkObjectBaseData_Create => await ResolveSingleOperation<BaseSynchronizationCreateContract<LandmarkObjectInputContract>>(currentEvent, (a) => a.DateCreated,
                            async (contract) =>
                            {
                                // Unlike the create branch of HandleEvent, resolving a create for
                                // an existing object leaves it untouched through HandleCreate.
                                await HandleCreate(currentEvent, contract);
                            }, false),
                    EntityEnums.SynchronizationEventType.LandmarkObjectBaseData_Edit => await ResolveSingleOperation<BaseSynchronizationUpdateContract<LandmarkObjectInputContract>>(currentEvent, (a) => a.DateModified,
                            async (contract) =>
                            {
                                await HandleEdit(contract);
                            }, true),
                    EntityEnums.SynchronizationEventType.LandmarkObjectBaseData_Delete => await ResolveSingleOperation<BaseSynchronizationDeleteContract>(currentEvent, null,
                        async (contract) =>
                        {
                            await HandleDelete(currentEvent, contract);
                        }, true),

                    EntityEnums.SynchronizationEventType.LandmarkObject_Share => await ResolveSingleOperation<LandmarkObjectShareContract>(currentEvent, null,
                            async (contract) =>
                            {
                                // Resolving a share makes the same Update call as handling one.
                                await ResovleShare(currentEvent, contract);
                            }, true),

                    _ => false,
                };
            }
        }

        private async Task HandleCreate(BaseSynchronizationEvent currentEvent,
            BaseSynchronizationCreateContract<LandmarkObjectInputContract> contract)
        {
            // CheckExistence is called with true as its second argument. When it reports the
            // object as present, Add is skipped and nothing else happens.
            bool exsist = await CheckExistence(currentEvent.Key.Value, true);
            if (!exsist) await service.Add(contract.Contract, new SynchronizedEntityCreationParams(currentEvent.Key.Value, contract.DateCreated));
        }

        private async Task HandleShare(BaseSynchronizationEvent currentEvent, LandmarkObjectShareContract contract)
        {
            // Only the inner ShareContract is passed on, with true as the second argument; the
            // event itself is not read.
            await landmarkObjectShareService.Update(contract.ShareContract, true);
        }

        private async Task ResovleShare(BaseSynchronizationEvent currentEvent, LandmarkObjectShareContract contract)
        {
            await landmarkObjectShareService.Update(contract.ShareContract, true);
        }

        private async Task HandleEdit(
             BaseSynchronizationUpdateContract<LandmarkObjectInputContract> contract)
        {

            // Edit receives only the contract and the event's DateModified, with no event key,
            // unlike Add and Delete.
            await service.Edit(contract.Contract, new SynchronizedEntityModificationParams(contract.DateModified));
        }

        private async Task HandleDelete(BaseSynchronizationEvent currentEvent,
            BaseSynchronizationDeleteContract contract)
        {
            // The object id is the event key, and the deletion time is the contract's DateDeleted.
            await service.Delete(currentEvent.Key.Value, contract.DateDeleted);
        }

    }
}
