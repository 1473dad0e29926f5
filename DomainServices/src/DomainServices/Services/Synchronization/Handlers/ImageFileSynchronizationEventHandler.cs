/*
 * Replays image upload events from synchronization. HandleEvent and ResolveEvent both open a
 * handler scope for the event's session and run the base step. For an Image_Upload event, each
 * then deserializes the JSON contract and passes it to HandleCreate. HandleCreate uploads the file
 * under the event's key unless the image service already has a file with that id, so replaying the
 * same upload does not store it twice. Only ResolveEvent reports the outcome to its caller.
 */
using EntityEnums = Common.Enums.EntityEnums;
using Common.Enums;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Synchronization.Handlers;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Handlers
{
    public class ImageFileSynchronizationEventHandler
        : BaseSynchronizationEventHandler, ISynchronizationEventHandler
    {
        private readonly IImageFileService service;
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

        /// <summary>
        /// Declares the Image category that this handler answers to.
        /// </summary>
        public override EntityEnums.SynchronizationEventCategory EventCategory => EntityEnums.SynchronizationEventCategory.Image;

        public ImageFileSynchronizationEventHandler(
            IImageFileService service,
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider
            )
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
                    case EntityEnums.SynchronizationEventType.Image_Upload:
                        var contractCreate = global::Common.JsonHelper
                          .ToSpecifiedType<BaseSynchronizationCreateContract<UploadFileContract>>
                          (currentEvent.Contract);
                        // The boolean result is discarded here, so an already existing file is
                        // simply skipped.
                        await HandleCreate(currentEvent, contractCreate);
                        break;
                }
            }
        }

        public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.ResolveEvent(currentEvent);

                switch (currentEvent.EventType)
                {
                    case EntityEnums.SynchronizationEventType.Image_Upload:
                        var contractCreate = global::Common.JsonHelper
                           .ToSpecifiedType<BaseSynchronizationCreateContract<UploadFileContract>>
                           (currentEvent.Contract);
                        // Returns true only when a file was actually uploaded, and false when it
                        // already existed.
                        return await HandleCreate(currentEvent, contractCreate);
                }

                // Any other event type is not resolved by this handler and yields false.
                return false;
            }
        }

        private async Task<bool> HandleCreate(BaseSynchronizationEvent currentEvent,
             BaseSynchronizationCreateContract<UploadFileContract> contract)
        {
            // The file id comes from the event key, not from the contract, so the uploaded file
            // keeps the id that the event carries.
            var fileId = currentEvent.Key.Value;

            if (await service.CheckFileExists(fileId))
            {
                return false;
            }

            await service.UploadFile(contract.Contract, fileId);

            return true;
        }
    }
}
