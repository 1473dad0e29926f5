/*
 * One row of a LandmarkObjectPreventiveFP distributor list, with who, a number and notes. It is
 * linked by LandmarkObjectPreventiveFPId, carries a DeleteDate and is tagged for history logging
 * as PreventiveFPDistributor.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("LandmarkObjectPreventiveFPDistributor")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.PreventiveFPDistributor)]
public class LandmarkObjectPreventiveFPDistributor : SitedEntity, IEntity, IDeletableEntity
{
	public string? Who { get; set; }
	/// <summary>
	/// Number is a non-nullable int, so a value that is never set reads as 0.
	/// </summary>
	public int Number { get; set; }
	public string? Notes { get; set; }

	public DateTime? DeleteDate { get; set; }

	public Guid LandmarkObjectPreventiveFPId { get; set; }
	public LandmarkObjectPreventiveFP? LandmarkObjectPreventiveFP { get; set; }
}
