/*
 * Join row linking one role to one department station. Each ForeignKey attribute names the
 * navigation, Role or DepartmentStation, that its id belongs to, so EF pairs each id with its
 * object.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("RoleDepartmentStation")]
    public class RoleDepartmentStation : SitedEntity
    {
        [ForeignKey("Role")]
        public Guid RoleId { get; set; }

        public Role Role { get; set; } = null!;

        [ForeignKey("DepartmentStation")]
        public Guid DepartmentStationId { get; set; }

        public DepartmentStation DepartmentStation { get; set; } = null!;
    }
}
