/*
 * One material line of an external order: which predefined material and how much of it, linked to
 * its order by ExternalOrderId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites;

[Table("ExternalOrderItem")]
public class ExternalOrderItem : SitedEntity
{
	public Guid ExternalOrderId { get; set; }
	public ExternalOrder? ExternalOrder { get; set; }

	public Guid PredefinedMaterialId { get; set; }
	public PredefinedMaterial? PredefinedMaterial { get; set; }

	/// <summary>
	/// Quantity is a double, so fractional amounts are allowed, and no range is enforced here.
	/// </summary>
	public double Quantity { get; set; }
}
