/*
 * A named category for landmark object documents, with a nullable DeleteDate, although the class
 * does not implement IDeletableEntity.
 */
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table("LandmarkObjectDocumentType")]
public class LandmarkObjectDocumentType : SitedEntity
{
	public string? Name { get; set; }
	public DateTime? DeleteDate { get; set; }
}
