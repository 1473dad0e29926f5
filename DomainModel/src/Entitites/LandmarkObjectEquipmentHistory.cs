/*
 * One recorded change to a landmark object equipment's supplied value. It keeps the value before
 * and after, a note and the time of the change, and is tagged with HistoryEntity.
 */
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Messages;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table("LandmarkObjectEquipmentHistory")]
[HistoryEntity]
public class LandmarkObjectEquipmentHistory : SitedEntity
{
	/// <summary>
	/// decimal keeps the before and after values exact, so their difference has no binary rounding
	/// error.
	/// </summary>
	public decimal SuppliedValueBefore { get; set; }
	public decimal SuppliedValueAfter { get; set; }
	public string Note { get; set; }
	public DateTime DateChanged { get; set; }

	public LandmarkObjectEquipment LandmarkObjectEquipment { get; set; }
	public Guid LandmarkObjectEquipmentId { get; set; }
}
