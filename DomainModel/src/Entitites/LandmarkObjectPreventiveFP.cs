/*
 * Preventive fire protection data for one landmark object: revision dates, the creator, staff and
 * guest counts, and per-weekday working hours. Free-text descriptions cover installations, supply
 * hazards, building systems and structure. Distributor rows and join rows to incident contacts
 * hang off it. The class is tagged for history logging as PreventiveFP and carries a DeleteDate.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("LandmarkObjectPreventiveFP")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.PreventiveFP)]
public class LandmarkObjectPreventiveFP : SitedEntity, IEntity, IDeletableEntity
{
	/// <summary>
	/// All three dates are optional, and this class does not derive NextRevisionDate from the
	/// others.
	/// </summary>
	public DateTime? CreationDate { get; set; }
	public DateTime? RevisionStatusDate { get; set; }
	public DateTime? NextRevisionDate { get; set; }

	public string? Creator { get; set; }

	/// <summary>
	/// Staff and Guests are nullable, so null means "not entered", which is different from 0.
	/// </summary>
	public int? Staff { get; set; }
	public int? Guests { get; set; }

	/// <summary>
	/// Each weekday has one nullable int, so only whole numbers or null are stored.
	/// </summary>
	public int? WorkingHoursMonday { get; set; }
	public int? WorkingHoursTuesday { get; set; }
	public int? WorkingHoursWednesday { get; set; }
	public int? WorkingHoursThursday { get; set; }
	public int? WorkingHoursFriday { get; set; }
	public int? WorkingHoursSaturday { get; set; }
	public int? WorkingHoursSunday { get; set; }

	/// <summary>
	/// The strings below are free-text descriptions grouped by topic: fire protection
	/// installations, supply hazards, technical systems and structural components.
	/// </summary>
	public string? FireWaterSupply { get; set; }
	public string? FireWaterRetention { get; set; }
	public string? SmokeAndHeatExtraction { get; set; }
	public string? FireFightingEquipment { get; set; }
	public string? FireAlarmSystem { get; set; }
	public string? FireDepartmentElevator { get; set; }
	public string? FireDepartmentKeyDepot { get; set; }

	public string? Heating { get; set; }
	public string? Electricity { get; set; }
	public string? WaterSupply { get; set; }
	public string? GasSupply { get; set; }
	public string? OtherNotesOnHazardsTechnicalInstalations { get; set; }

	public string? VentilationSystem { get; set; }
	public string? Elevators { get; set; }
	public string? FixedExtinguishingSystem { get; set; }

	public string? LoadBearingComponents { get; set; }
	public string? PartitionWalls { get; set; }
	public string? Cellings { get; set; }
	public string? RoofStructureRoofSkin { get; set; }

	public DateTime? DeleteDate { get; set; }

	public Guid LandmarkObjectId { get; set; }
	public LandmarkObject? LandmarkObject { get; set; }

	/// <summary>
	/// Both collections are null until they are loaded or assigned. The second holds
	/// LandmarkObjectContactIncidentPerson join rows.
	/// </summary>
	public ICollection<LandmarkObjectPreventiveFPDistributor>? LandmarkObjectPreventiveFPDistributors { get; set; }
	public ICollection<LandmarkObjectContactIncidentPerson>? LandmarkObjectContactPersonIncidents { get; set; }
}
