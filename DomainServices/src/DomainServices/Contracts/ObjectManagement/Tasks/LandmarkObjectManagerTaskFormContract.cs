/*
 * Gathers what a task form needs. That is the choice lists for recipients, statuses, tabs,
 * sections, subsections and note hints, the task data being edited, and the maximum size of
 * attachments uploaded from a local drive. Statuses carry images, while tabs, sections and
 * subsections are plain enum contracts.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskFormContract
{
    public List<LandmarkObjectManagerTaskRecipientContract> Recipients { get; set; }
    public List<EnumImageContract<LandmarkObjectManagerTaskStatusEnum>> Statuses { get; set; }
    public List<EnumContract<LandmarkObjectManagerTaskTabEnum>> Tabs { get; set; }
    public List<EnumContract<LandmarkObjectManagerTaskSectionEnum>> Sections { get; set; }
    public List<EnumContract<LandmarkObjectManagerTaskSubSectionEnum>> SubSections { get; set; }
    public List<LandmarkObjectManagerTaskNoteHintContract> NoteHints { get; set; }
    public LandmarkObjectManagerTaskFormDataContract Data { get; set; }
    public MaximumAttachmentSizeFromLocalDriveContract MaximumAttachmentSizeFromLocalDrive { get; set; }
}
