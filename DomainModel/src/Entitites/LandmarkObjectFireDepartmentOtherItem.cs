/*
 * A free-form extra entry, a header plus notes, in a landmark object's fire department record. It
 * is linked by LandmarkObjectFireDepartmentId and tagged for history logging as
 * FireDepartmentOtherItem.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table("LandmarkObjectFireDepartmentOtherItem")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.FireDepartmentOtherItem)]
public class LandmarkObjectFireDepartmentOtherItem : SitedEntity
{
	public string? Header { get; set; }
	public string? Notes { get; set; }

	public Guid LandmarkObjectFireDepartmentId { get; set; }
	public LandmarkObjectFireDepartment? LandmarkObjectFireDepartment { get; set; }
}
