/*
 * A join row linking a master-side synchronization client to one department station it may
 * synchronize.
 */
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(SynchronizationMasterClientDepartmentStation))]
public class SynchronizationMasterClientDepartmentStation : SitedEntity
{
    /// <summary>
    /// Both ForeignKey attributes name their navigation as a string, so each string must match the
    /// navigation property declared just below it.
    /// </summary>
    [ForeignKey("SynchronizationMasterClient")]
    public Guid SynchronizationMasterClientId { get; set; }
    public SynchronizationMasterClient SynchronizationMasterClient { get; set; }

    [ForeignKey("DepartmentStation")]
    public Guid DepartmentStationId { get; set; }
    public DepartmentStation DepartmentStation { get; set; }
}
