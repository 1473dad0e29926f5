/*
 * Fire department operational data for one landmark object, tagged for history logging as
 * FireDepartment and carrying a DeleteDate for IDeletableEntity. Free-text fields give the area
 * and the arrival details. Each equipment group (FACP, FDKD, release element, risers, sprinkler,
 * water withdrawal, SHEVS) pairs a NotAvailable flag and a SeeObjectPlan flag with free-text
 * details. Extra entries live as separate LandmarkObjectFireDepartmentOtherItem rows.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("LandmarkObjectFireDepartment")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.FireDepartment)]
public class LandmarkObjectFireDepartment : SitedEntity, IEntity, IDeletableEntity
{
	/// <summary>
	/// Area and arrival details are nullable strings stored as entered, with no format checks.
	/// </summary>
	public string? AreaWatchArea { get; set; }
	public string? AreaFloors { get; set; }
	public string? ExitProfessionalFireDepartment { get; set; }
	public string? ExitVolunteerFireDepartment { get; set; }
	public string? ArrivalPlatoon1 { get; set; }
	public string? ArrivalPlatoon2 { get; set; }
	public string? ArrivalRescue { get; set; }

	/// <summary>
	/// In each group the NotAvailable and SeeObjectPlan flags are independent booleans, and this
	/// class does not tie them to the text fields.
	/// </summary>
	public bool FacpNotAvailable { get; set; }
	public bool FacpSeeObjectPlan { get; set; }
	public string? FacpNumber { get; set; }
	public string? FacpFap { get; set; }
	public string? FacpFdios { get; set; }
	public string? FacpNotes { get; set; }

	public bool FdkdNotAvailable { get; set; }
	public bool FdkdSeeObjectPlan { get; set; }
	public string? FdkdNotes { get; set; }

	public bool ReleaseElementNotAvailable { get; set; }
	public bool ReleaseElementSeeObjectPlan { get; set; }
	public string? ReleaseElementNotes { get; set; }

	/// <summary>
	/// The wet riser, dry riser, sprinkler and water withdrawal groups repeat the same flag pair,
	/// each with its own detail strings.
	/// </summary>
	public bool WetRiserNotAvailable { get; set; }
	public bool WetRiserSeeObjectPlan { get; set; }
	public string? WetRiserWallHydrantTypeF { get; set; }
	public bool DryRiserNotAvailable { get; set; }
	public bool DryRiserSeeObjectPlan { get; set; }
	public string? DryRiserWithdrawal { get; set; }
	public string? DryRiserFeed { get; set; }
	public bool SprinklerNotAvailable { get; set; }
	public bool SprinklerSeeObjectPlan { get; set; }
	public string? SprinklerSpz { get; set; }
	public bool WaterWithdrawalNotAvailable { get; set; }
	public bool WaterWithdrawalSeeObjectPlan { get; set; }
	public string? WaterWithdrawalPublicFireWaterSupply { get; set; }
	public string? WaterWithdrawalExtinguishingWaterCistern { get; set; }

	public bool ShevsNotAvailable { get; set; }
	public bool ShevsSeeObjectPlan { get; set; }
	public string? ShevsNotes { get; set; }

	/// <summary>
	/// OtherNotAvailable has no SeeObjectPlan partner. The actual other entries are rows in
	/// OtherItems.
	/// </summary>
	public bool OtherNotAvailable { get; set; }

	public Guid LandmarkObjectId { get; set; }
	public LandmarkObject? LandmarkObject { get; set; }

	public DateTime? DeleteDate { get; set; }

	/// <summary>
	/// OtherItems is nullable and has no initializer, so it stays null until it is loaded or
	/// assigned. Check it before iterating.
	/// </summary>
	public List<LandmarkObjectFireDepartmentOtherItem>? OtherItems { get; set; }
}
