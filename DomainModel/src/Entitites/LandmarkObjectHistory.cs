/*
 * One logged change to a landmark object: which entity kind and which field changed, the value
 * before and after as text or as an id, the user who made the change and how to render it.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace DomainModel.Entitites;

[HistoryEntity]
public class LandmarkObjectHistory : SitedEntity
{
	/// <summary>
	/// LandmarkObjectField is a plain int, read together with the entity kind in
	/// LandmarkObjectType.
	/// </summary>
	public int LandmarkObjectField { get; set; }
	public LoggableHistoryEntityEnum LandmarkObjectType { get; set; }
	
	public string? ValueAfter { get; set; }
	public Guid? ValueIdAfter { get; set; }

	public string? ValueBefore { get; set; }
	public Guid? ValueIdBefore { get; set; }

	/// <summary>
	/// These JsonIgnore attributes come from System.Text.Json, unlike the Newtonsoft ones on the
	/// sibling entities, so they affect only that serializer.
	/// </summary>
	[JsonIgnore]
	[ForeignKey(nameof(LandmarkObject))]
	public Guid LandmarkObjectId { get; set; }
	[JsonIgnore]
	public LandmarkObject? LandmarkObject { get; set; }

	[JsonIgnore]
	[ForeignKey(nameof(User))]
	public Guid UserId { get; set; }
	[JsonIgnore]
	public User? User { get; set; }

	public HistoryObjectRenderTypeEnum RenderType { get; set; }
}
