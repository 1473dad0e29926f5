/*
 * One file attached to a material request, pointing to a document archive entry by
 * DocumentArchiveFileId, with its display name and extension.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites;

[Table(nameof(MaterialRequestDocument))]
public class MaterialRequestDocument : SitedEntity
{
	public Guid DocumentArchiveFileId { get; set; }

	public string? Name { get; set; }

	public string? Extension { get; set; }

	/// <summary>
	/// The key and the back reference are hidden from Newtonsoft JSON, so serializing a request
	/// with its documents does not loop back to the request.
	/// </summary>
	[JsonIgnore]
	public Guid MaterialRequestId { get; set; }

	[JsonIgnore]
	public MaterialRequest? MaterialRequest { get; set; }
}
