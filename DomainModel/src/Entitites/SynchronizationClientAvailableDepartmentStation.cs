/*
 * Lists one department station that is available to a synchronization client, as a site-scoped row
 * holding the station's key and navigation.
 */
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(SynchronizationClientAvailableDepartmentStation))]
public class SynchronizationClientAvailableDepartmentStation : SitedEntity
{
    /// <summary>
    /// ForeignKey ties this Guid to the DepartmentStation navigation below.
    /// </summary>
    [ForeignKey(nameof(DepartmentStation))]
    public Guid DepartmentStationId { get; set; }
    public DepartmentStation DepartmentStation { get; set; }
}
