using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

/// <summary>
/// A period for which staff of a department (ContractId) are handled in the shift calendar, e.g.
/// blocked; the kind is given by ShiftPersonelTypeId (see <see cref="ShiftPersonelType"/>).
/// </summary>
[Table(nameof(ShiftPersonelHandling))]
public class ShiftPersonelHandling : Entity
{
    public Guid ContractId { get; set; }
    public Guid ShiftPersonelTypeId { get; set; }

    /// <summary>
    /// Names of the staff concerned; each name ends the text or is followed by ";;;".
    /// </summary>
    public string Info { get; set; } = "";
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}
