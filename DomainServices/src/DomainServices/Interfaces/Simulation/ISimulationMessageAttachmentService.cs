/*
 * Manages the attachments of a simulation message through asynchronous operations keyed by message
 * id, file location or edit contract; adding and deleting take the site id as an argument.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Simulation.SimulationTemplate.Edit;
using DomainServices.Contracts.Synchronization;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Interfaces.Simulation;

public interface ISimulationMessageAttachmentService
{
    Task<List<SimulationMessageAttachmentContract>> Get(Guid simulationMessageId);

    Task<DownloadResultContract> Download(FileLocationContract contract);

    /// <summary>
    /// Add receives three collections at once, archive file ids, uploaded form files and form files
    /// with ids for synchronization, and takes the creator's id, name and site id explicitly.
    /// </summary>
    Task<SimulationMessageAttachmentAddResultContract> Add(
        Guid simulationMessageId,
        IEnumerable<Guid> documentArchiveFilesId,
        IEnumerable<IFormFile> files,
        List<FormFileWithIdSynchronizationContract> filesForSynchronization,
        Guid createByUserId,
        string createdByUserName,
        Guid siteId);

    Task Delete(List<SimulationMessageAttachmentContract> contracts, Guid siteId);

    Task<OperationResultContract> Update(EditSimulationItemMessageAttachmentsContract contract);

    Task AddFromEvent(global::Contracts.Mission.SimulationEntities.SimulationMessageAttachmentsContract contract);
}
