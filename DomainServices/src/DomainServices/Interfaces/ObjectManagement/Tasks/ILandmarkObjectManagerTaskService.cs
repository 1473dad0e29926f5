/*
 * Contract for landmark object manager tasks: add and edit share one form input contract with
 * optional synchronization parameters, forms load empty or for an existing task, attachments
 * download by file location, and tasks are listed or grouped with the same base filter.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.ObjectManagement.Tasks;
using DomainServices.Contracts.ObjectManagement.Tasks.Grid;
using DomainServices.Contracts.Synchronization.Common;

namespace DomainServices.Interfaces.ObjectManagement.Tasks;

public interface ILandmarkObjectManagerTaskService
{
    Task<AddOperationResultContract> Add(LandmarkObjectManagerTaskFormInputContract contract, SynchronizedEntityCreationParams syncedEntityParams = null);
    Task<OperationResultContract> Edit(LandmarkObjectManagerTaskFormInputContract contract, SynchronizedEntityModificationParams syncedEntityParams = null);
    Task<LandmarkObjectManagerTaskFormContract> GetForm();
    Task<LandmarkObjectManagerTaskFormContract> GetEditForm(Guid taskId);
    Task<DownloadResultContract> DownloadAttachment(FileLocationContract contract);
    /// <summary>
    /// landmarkObjectId is nullable, so filter values can be requested without choosing a landmark
    /// object.
    /// </summary>
    Task<LandmarkObjectManagerTaskFilterContract> GetAvailableValuesForFilter(Guid? landmarkObjectId);
    Task<List<LandmarkObjectManagerTaskListItemContract>> GetTasks(LandmarkObjectManagerTaskBaseFilterContract filter);
    Task<List<LandmarkObjectManagerTaskGroupContract>> GetGroups(LandmarkObjectManagerTaskBaseFilterContract filter);
    /// <summary>
    /// The authorization template is synchronous and takes no object, while the correction template
    /// is async and takes a landmark object id.
    /// </summary>
    LandmarkObjectManagerTaskTemplateFileContract GetAuthorizationTemplateFile();
    Task<LandmarkObjectManagerTaskTemplateFileContract> GetCorrectionTemplateFile(Guid landmarkObjectId);
}
