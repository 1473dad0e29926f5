/*
 * Records the special hazards of one landmark object. Gas, oil, electricity, district heating,
 * auxiliary power and fresh water each get a presence flag, a SeeObjectPlan flag and notes.
 * Further custom hazards are kept as LandmarkObjectHazardInnerItem rows. The class is tagged for
 * history logging as Hazard and carries a DeleteDate.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("LandmarkObjectHazard")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.Hazard)]
public class LandmarkObjectHazard : SitedEntity, IEntity, IDeletableEntity
{
	/// <summary>
	/// SpecialHazardsNotPresent and the per-hazard flags are stored separately, and nothing in this
	/// class keeps them consistent.
	/// </summary>
	public bool SpecialHazardsNotPresent { get; set; }
	public bool SpecialHazardsGeneralHazardSymbol { get; set; }

	public bool Gas { get; set; }
	public bool GasSeeObjectPlan { get; set; }
	public string? GasNotes { get; set; }

	public bool Oil { get; set; }
	public bool OilSeeObjectPlan { get; set; }
	public string? OilNotes { get; set; }

	public bool Electricity { get; set; }
	public bool ElectricitySeeObjectPlan { get; set; }
	public string? ElectricityNotes { get; set; }

	/// <summary>
	/// The presence flag is named DistrictHeating while its partners use the Heating prefix. The
	/// same naming split holds for AuxiliaryPowerPvPlant and FreshWater with their partners.
	/// </summary>
	public bool DistrictHeating { get; set; }
	public bool HeatingSeeObjectPlan { get; set; }
	public string? HeatingNotes { get; set; }

	public bool AuxiliaryPowerPvPlant { get; set; }
	public bool AuxiliaryPowerSeeObjectPlan { get; set; }
	public string? AuxiliaryPowerNotes { get; set; }

	public bool FreshWater { get; set; }
	public bool WaterSeeObjectPlan { get; set; }
	public string? WaterNotes { get; set; }

	public Guid LandmarkObjectId { get; set; }
	public LandmarkObject? LandmarkObject { get; set; }

	public DateTime? DeleteDate { get; set; }

	/// <summary>
	/// InnerItems is null until it is loaded or assigned.
	/// </summary>
	public List<LandmarkObjectHazardInnerItem>? InnerItems { get; set; }
}
