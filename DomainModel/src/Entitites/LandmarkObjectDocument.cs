/*
 * A file attached to a landmark object that references a document archive entry. It can be
 * classified by a LandmarkObjectDocumentType, carries a map access flag and is tagged for history
 * logging as Document.
 */
using Common.Attributes;
using Common.Enums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("LandmarkObjectDocument")]
[LoggableHistoryEntity(LoggableHistoryEntityEnum.Document)]
public class LandmarkObjectDocument : SitedEntity, IEntity, IDeletableEntity
{
	/// <summary>
	/// The type id is nullable, so a document may have no type. DocumentType holds the referenced
	/// type when it is loaded.
	/// </summary>
	public Guid? LandmarkObjectDocumentTypeId { get; set; }
	public Guid DocumentArchiveFileId { get; set; }
	public string? Name { get; set; }
	public string? Extension { get; set; }
	public bool HasMapAccess { get; set; }
	/// <summary>
	/// A null DeleteDate means no deletion date is recorded.
	/// </summary>
	public DateTime? DeleteDate { get; set; }
	public Guid LandmarkObjectId { get; set; }
	public LandmarkObject? LandmarkObject { get; set; }
	public LandmarkObjectDocumentType? DocumentType { get; set; }
}
