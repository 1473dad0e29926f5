/*
 * One custom hazard entry of a landmark object hazard record, with a name, a SeeObjectPlan flag
 * and notes. It is linked by LandmarkObjectHazardId and tagged for history logging as
 * HazardInnerItem.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table("LandmarkObjectHazardInnerItem")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.HazardInnerItem)]
public class LandmarkObjectHazardInnerItem : SitedEntity
{
	public string? Hazard { get; set; }
	public bool SeeObjectPlan { get; set; }
	public string? Notes { get; set; }

	public Guid LandmarkObjectHazardId { get; set; }
	public LandmarkObjectHazard? LandmarkObjectHazard { get; set; }
}
