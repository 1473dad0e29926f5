/*
 * Turns an upload request into an image-upload synchronization event and hands it to the event
 * emitter. The uploaded form file is read fully into memory and copied into a byte-array contract,
 * and the file reference is cleared. The request is then wrapped with the current UTC time in a
 * create contract. That contract goes into an event keyed by the file id and the site id.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Synchronization;

namespace DomainServices.Services.DocumentArchive;

public class ImageFileSynchronizationSubservice(
    ISynchronizationEventEmitterService synchronizationEventEmitterService) : IImageFileSynchronizationSubservice
{
    public async Task PublishUploadFileEvent(
        UploadFileContract uploadFileContract,
        Guid id,
        Guid siteId)
    {
        // The returned contract replaces the parameter. Its File is cleared and the bytes travel
        // in FormFileSynchronizationContract instead.
        uploadFileContract = await PrepareUploadFileContract(uploadFileContract);

        // The timestamp is taken after the file has been buffered, not when the upload arrived.
        var contract = new BaseSynchronizationCreateContract<UploadFileContract>(
            uploadFileContract,
            DateTime.UtcNow);

        await synchronizationEventEmitterService.EmitEvent(
            PrepareEvent(
                SynchronizationEventCategory.Image,
                SynchronizationEventType.Image_Upload,
                contract,
                id,
                siteId),
            false);
    }

    private BaseSynchronizationEvent PrepareEvent(
        SynchronizationEventCategory eventCategory,
        SynchronizationEventType eventType,
        object contract,
        Guid key,
        Guid siteId)
    {
        return new BaseSynchronizationEvent(
            eventType,
            eventCategory,
            contract,
            key,
            siteId);
    }

    /// <summary>
    /// When File is null the contract comes back unchanged, so an upload without a file still
    /// yields an event with no data.
    /// </summary>
    private async Task<UploadFileContract> PrepareUploadFileContract(UploadFileContract contract)
    {
        if (contract.File != null)
        {
            var mem = new MemoryStream();
            // The whole file is buffered in memory, and ToArray then makes a second copy sized to
            // the content.
            await contract.File.CopyToAsync(mem);

            contract.FormFileSynchronizationContract = new FormFileSynchronizationContract()
            {
                FileName = contract.File.FileName,
                ContentType = contract.File.ContentType,
                Data = mem.ToArray(),
            };
            // Cleared so the event carries the byte copy rather than the form file itself.
            contract.File = null;
        }

        return contract;
    }
}
