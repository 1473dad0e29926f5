/*
 * Copies an existing task entity into the fields of a form and pairs it with the attachment
 * contracts passed in.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskFormDataContract
{
    public Guid? TaskId { get; set; }
    public Guid LandmarkObjectId { get; set; }
    public LandmarkObjectManagerTaskStatusEnum Status { get; set; }
    public Guid? RecipientId { get; set; }
    public LandmarkObjectManagerTaskTabEnum? Tab { get; set; }
    public LandmarkObjectManagerTaskSectionEnum? Section { get; set; }
    public LandmarkObjectManagerTaskSubSectionEnum? SubSection { get; set; }
    public string SubSectionCustomName { get; set; }
    public int? SubSectionItemNumber { get; set; }
    public string Note { get; set; }
    public List<LandmarkObjectManagerTaskAttachmentContract> Attachments { get; set; }

    /// <summary>
    /// Each field is read straight from the entity, with no conversion or defaults. The attachments
    /// list is stored as given rather than copied, so changes to that list show here and a null
    /// list stays null. The sender is not carried over, while the recipient id is.
    /// </summary>
    public LandmarkObjectManagerTaskFormDataContract(LandmarkObjectManagerTask task, List<LandmarkObjectManagerTaskAttachmentContract> attachments)
    {
        TaskId = task.Id;
        LandmarkObjectId = task.LandmarkObjectId;
        Status = task.Status;
        RecipientId = task.RecipientId;
        Tab = task.Tab;
        Section = task.Section;
        SubSection = task.SubSection;
        SubSectionCustomName = task.SubSectionCustomName;
        SubSectionItemNumber = task.SubSectionItemNumber;
        Note = task.Note;
        Attachments = attachments;
    }
}
