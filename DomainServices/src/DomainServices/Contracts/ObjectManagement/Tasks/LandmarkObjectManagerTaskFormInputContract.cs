/*
 * Input for creating or saving a task. It holds the form fields, archive file ids, uploaded files
 * and files for synchronization. FillTask copies only the form fields onto a task entity.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskFormInputContract
{
    public Guid? TaskId { get; set; }
    public Guid? UserId { get; set; }
    public Guid LandmarkObjectId { get; set; }
    public LandmarkObjectManagerTaskStatusEnum Status { get; set; }
    public Guid? RecipientId { get; set; }
    public LandmarkObjectManagerTaskTabEnum? Tab { get; set; }
    public LandmarkObjectManagerTaskSectionEnum? Section { get; set; }
    public LandmarkObjectManagerTaskSubSectionEnum? SubSection { get; set; }
    public string SubSectionCustomName { get; set; }
    public int? SubSectionItemNumber { get; set; }
    public string Note { get; set; }
    public IEnumerable<Guid> DocumentArchiveFilesId { get; set; }
    public IEnumerable<IFormFile> Files { get; set; }
    public List<FormFileWithIdSynchronizationContract> FilesForSynchronization { get; set; }

    /// <summary>
    /// Writes the form fields onto the given task and returns that same instance, so calls can be
    /// chained. The sender comes from the userId argument, not from the UserId property. TaskId,
    /// DocumentArchiveFilesId, Files and FilesForSynchronization are left for other code to handle.
    /// </summary>
    public LandmarkObjectManagerTask FillTask(LandmarkObjectManagerTask task, Guid userId)
    {
        task.LandmarkObjectId = LandmarkObjectId;
        task.Status = Status;
        task.SenderId = userId;
        task.RecipientId = RecipientId;
        task.Tab = Tab;
        task.Section = Section;
        task.SubSection = SubSection;
        task.SubSectionCustomName = SubSectionCustomName;
        task.SubSectionItemNumber = SubSectionItemNumber;
        task.Note = Note;

        return task;
    }
}
