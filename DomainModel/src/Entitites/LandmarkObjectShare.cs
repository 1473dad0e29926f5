/*
 * Shares one landmark object, optionally with a department station, and carries an external id of
 * at most 250 characters for IExternalIdEntity. The class maps to the
 * LandmarkObjectShareConfiguration table, not to a table named after the class. Clone-ignore
 * attributes mark which members template and takeover cloning skip.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;

namespace DomainModel.Entitites;

[Table("LandmarkObjectShareConfiguration")]
public class LandmarkObjectShare : SitedEntity, IExternalIdEntity
{
	/// <summary>
	/// External ID received by external systems
	/// </summary>
	[StringLength(250)]
	[TemplateIgnoreClone]
	[TakeoverIgnoreClone]
	public string? ExternalId { get; set; }

	/// <summary>
	/// DefaultValue records true as the declared default for code that reads DefaultValueAttribute.
	/// </summary>
	[DefaultValue(true)]
	public bool HasFullAccess { get; set; }

	#region Primary component
	/// <summary>
	/// The landmark object key is required and marked TakeoverIgnoreClone, as is its navigation.
	/// The navigation is also hidden from Newtonsoft JSON.
	/// </summary>
	[ForeignKey(nameof(LandmarkObject))]
	[Required]
	[TakeoverIgnoreClone]
	public Guid LandmarkObjectId { get; set; }

	[JsonIgnore]
	[TakeoverIgnoreClone]
	public LandmarkObject LandmarkObject { get; set; }
	#endregion

	#region DepartmentStation
	/// <summary>
	/// DepartmentStationId is nullable, so a share may name no station. Unlike its navigation, the
	/// key carries no clone-ignore attribute.
	/// </summary>
	[ForeignKey(nameof(DepartmentStation))]
	public Guid? DepartmentStationId { get; set; }

	[JsonIgnore]
	[TakeoverIgnoreClone]
	public DepartmentStation? DepartmentStation { get; set; }
	#endregion
}
