/*
 * A delivery order placed with one supplier for a single landmark object, with a street address, a
 * status and creation and modification times. Material lines are kept in Items and attached files
 * in Documents. Each new instance starts with both lists empty and Status set to Open.
 */
using PagedSort = global::Enums.PagedSort;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Attributes;
using DomainModel.Common.Entities.Abstractions;
using Enums;
using Enums.EntityEnums;

namespace DomainModel.Entitites;

[Table("ExternalOrder")]
public class ExternalOrder : SitedEntity
{
	public Guid SupplierId { get; set; }
	public Supplier? Supplier { get; set; }

	/// <summary>
	/// Required sits on nullable strings, so a null value passes the compiler but is rejected by
	/// DataAnnotations validation. An empty string is rejected as well, because AllowEmptyStrings
	/// defaults to false.
	/// </summary>
	[Required]
	public string? Street { get; set; }

	[Required]
	public string? StreetNumber { get; set; }

	[Required]
	public string? ZipCode { get; set; }

	[Required]
	public string? City { get; set; }

	public Guid LandmarkObjectId { get; set; }
	public LandmarkObject? LandmarkObject { get; set; }

	public List<ExternalOrderItem> Items { get; set; } = new List<ExternalOrderItem>();

	public ExternalOrderState Status { get; set; } = ExternalOrderState.Open;

	/// <summary>
	/// DateCreated is the only property here tagged as orderable, with the
	/// ExternalOrderOrderOptions.DateCreated value of the aliased PagedSort enum.
	/// </summary>
	[OrderableProp(PagedSort.ExternalOrderOrderOptions.DateCreated)]
	public DateTime DateCreated { get; set; }

	public DateTime DateModified { get; set; }

	public List<ExternalOrderDocument> Documents { get; set; } = new List<ExternalOrderDocument>();

}
