/*
 * Links a role to a resource type. With no Table attribute, its table name comes from the
 * context's conventions rather than from this class.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Common.Enums.EntityEnums;

namespace DomainModel.Entitites
{

    public class RoleResourceType    : SitedEntity
    {
        [ForeignKey(nameof(Role))]
        public Guid RoleId { get; set; }
        public Role Role { get; set; }

        [ForeignKey(nameof(ResourceType))]
        public Guid ResourceTypeId { get; set; }
        public ResourceType ResourceType { get; set; }

    }
}
