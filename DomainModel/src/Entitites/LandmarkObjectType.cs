/*
 * A named landmark object type that can belong to a category, map to a system type and is drawn
 * with a symbol. It carries a DeleteDate and an external id, and implements
 * ISkipInitialSynchronizationEntity through its SkipInitialSynchronization flag.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites;

[Table("LandmarkObjectType")]
public class LandmarkObjectType : SitedEntity, IDeletableEntity, IEntity, ISkipInitialSynchronizationEntity
{
	#region Category
	public Guid? CategoryId { get; set; }
	public LandmarkObjectCategory? Category { get; set; }
	#endregion

	#region Name
	public string? Name { get; set; }
	#endregion

	#region Type
	public SystemLandmarkObjectTypeEnum? SystemType { get; set; }
	#endregion

	#region DeleteDate
	public DateTime? DeleteDate { get; set; }
	#endregion

	#region Symbol property
	/// <summary>
	/// SymbolId is a non-nullable Guid, so every type references a symbol. Both the key and the
	/// navigation are hidden from Newtonsoft JSON.
	/// </summary>
	[JsonIgnore]
	public Guid SymbolId { get; set; }

	[JsonIgnore]
	public Symbol Symbol { get; set; }
	#endregion

	#region SkipInitialSynchronization
	public bool SkipInitialSynchronization { get; set; }
	#endregion

	#region External Ids
	/// <summary>
	/// This ExternalId has no length attribute, unlike the 250-character one on
	/// LandmarkObjectShare.
	/// </summary>
	public string? ExternalId { get; set; }
	#endregion
}
