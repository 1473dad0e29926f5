/*
 * One ward of a landmark object rescue record, with a name and three type flags that can be
 * combined. Its capacities per level match the parent's first, second, third and involved change
 * levels. It carries a DeleteDate and is tagged for history logging as RescueWard.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("LandmarkObjectRescueWard")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.RescueWard)]
public class LandmarkObjectRescueWard : SitedEntity, IEntity, IDeletableEntity
{
	/// <summary>
	/// Rows are linked to the parent by LandmarkObjectRescueId. The parent lists them in
	/// LandmarkObjectRescueWards.
	/// </summary>
	public Guid LandmarkObjectRescueId { get; set; }
	public string? Name { get; set; }
	public bool IsICU { get; set; }
	public bool IsCPU { get; set; }
	public bool IsER { get; set; }
	public int CapacityFirstLevel { get; set; }
	public int CapacitySecondLevel { get; set; }
	public int CapacityThirdLevel { get; set; }
	public int CapacityInvolvedLevel { get; set; }

	public DateTime? DeleteDate { get; set; }

	public LandmarkObjectRescue? LandmarkObjectRescue { get; set; }
}
