/*
 * Represents one row in a list of landmark object manager tasks. It holds the task id and number,
 * owning object, status, and sender and recipient names. It also holds an optional location inside
 * the object's data, given as tab, section, subsection and item number, plus a note and the
 * last-modified time.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Dto.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskListItemDto
{
    public Guid Id { get; set; }
    public int Number { get; set; }
    public Guid LandmarkObjectId { get; set; }
    public LandmarkObjectManagerTaskStatusEnum Status { get; set; }
    public string RecipientName { get; set; }
    public string SenderName { get; set; }
    /// <summary>
    /// Tab, Section and SubSection are nullable, so a task may point into that path at any depth or
    /// not at all.
    /// </summary>
    public LandmarkObjectManagerTaskTabEnum? Tab { get; set; }
    public LandmarkObjectManagerTaskSectionEnum? Section { get; set; }
    public LandmarkObjectManagerTaskSubSectionEnum? SubSection { get; set; }
    /// <summary>
    /// A free-text name kept alongside the SubSection enum value.
    /// </summary>
    public string SubSectionCustomName { get; set; }
    public int? SubSectionItemNumber { get; set; }
    public string Note { get; set; }
    public DateTime DateModified { get; set; }
}
