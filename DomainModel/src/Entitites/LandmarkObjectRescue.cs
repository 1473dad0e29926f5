/*
 * Rescue capacity data for one landmark object. It holds temporary capacity changes per level,
 * counts for sitting, lying and wheelchair, an optional care level and its wards as
 * LandmarkObjectRescueWard rows. The class is tagged for history logging as Rescue.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("LandmarkObjectRescue")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.Rescue)]
public class LandmarkObjectRescue : SitedEntity, IEntity, IDeletableEntity
{
	/// <summary>
	/// These are non-nullable ints, so unset values read as 0. The sign is not restricted, so a
	/// change may be negative.
	/// </summary>
	public int TemporaryCapacityChangeFirstLevel { get; set; }
	public int TemporaryCapacityChangeSecondLevel { get; set; }
	public int TemporaryCapacityChangeThirdLevel { get; set; }
	public int TemporaryCapacityChangeInvolvedLevel { get; set; }

	public int Sitting { get; set; }
	public int Lying { get; set; }
	public int Wheelchair { get; set; }

	public LandmarkObjectRescueCareLevelEnum? CareLevel { get; set; }

	public DateTime? DeleteDate { get; set; }

	public Guid LandmarkObjectId { get; set; }
	public LandmarkObject? LandmarkObject { get; set; }

	/// <summary>
	/// The ward list is null until it is loaded or assigned.
	/// </summary>
	public IList<LandmarkObjectRescueWard>? LandmarkObjectRescueWards { get; set; }
}
