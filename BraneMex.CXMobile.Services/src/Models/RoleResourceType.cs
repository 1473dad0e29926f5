/*
 * Join row linking a role to a resource type, with ResourceType.RoleResourceTypes as the
 * collection side. Both navigations start as null! until EF loads them.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("RoleResourceType")]
    public class RoleResourceType : SitedEntity
    {
        [ForeignKey("Role")]
        public Guid RoleId { get; set; }

        public Role Role { get; set; } = null!;

        [ForeignKey("ResourceType")]
        public Guid ResourceTypeId { get; set; }

        public ResourceType ResourceType { get; set; } = null!;
    }
}
