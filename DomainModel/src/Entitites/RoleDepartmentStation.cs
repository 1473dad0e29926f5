/*
 * Links a role to a department station, and Role.RoleDepartmentStations holds these rows. Each
 * ForeignKey attribute ties an Id property to the navigation named beside it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("RoleDepartmentStation")]
    public class RoleDepartmentStation: SitedEntity
    {
        [ForeignKey(nameof(Role))]
        public Guid RoleId { get; set; }
        public Role Role { get; set; }

        [ForeignKey(nameof(DepartmentStation))]
        public Guid DepartmentStationId { get; set; }
        public DepartmentStation DepartmentStation { get; set; }
        
    }
}
