/*
 * One row of the task grid. It holds the status with its image, the sender and recipient names,
 * and a number. It also holds the tab, section and subsection as enum contracts, the custom name,
 * the item number, the note and the last modification time.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskListItemContract
{
    public Guid? Id { get; set; }
    public Guid LandmarkObjectId { get; set; }
    public EnumImageContract<LandmarkObjectManagerTaskStatusEnum> Status { get; set; }
    public string RecipientName { get; set;}
    public string SenderName { get; set;}
    public int Number { get; set; }
    public EnumContract<LandmarkObjectManagerTaskTabEnum> Tab { get; set; }
    public EnumContract<LandmarkObjectManagerTaskSectionEnum> Section { get; set; }
    public EnumContract<LandmarkObjectManagerTaskSubSectionEnum> SubSection { get; set; }
    public string SubSectionCustomName { get; set; }
    public int? SubSectionItemNumber { get; set; }
    public string Note { get; set; }
    public DateTime DateModified { get; set; }
}
