/*
 * A single typed contact value belonging to a landmark object contact. The class is tagged for
 * history logging under the ContactEntry category.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace DomainModel.Entitites;

[Table("LandmarkObjectContactEntry")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.ContactEntry)]
public class LandmarkObjectContactEntry : SitedEntity
{
	/// <summary>
	/// ForeignKey names the navigation below, which ties this Guid to LandmarkObjectContact. The
	/// navigation itself is hidden from Newtonsoft JSON.
	/// </summary>
	[ForeignKey(nameof(LandmarkObjectContact))]
	public Guid LandmarkObjectContactId { get; set; }
	[JsonIgnore]
	public LandmarkObjectContact? LandmarkObjectContact { get; set; }

	[Required]
	public LandmarkObjectContactEntryTypeEnum ContactEntryType { get; set; }

	/// <summary>
	/// The required modifier forces object initializers to set EntryValue, and MaxLength caps it at
	/// 300 characters.
	/// </summary>
	[Required]
	[MaxLength(300)]
	public required string EntryValue { get; set; }
}
