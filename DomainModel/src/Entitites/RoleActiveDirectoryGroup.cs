/*
 * Links a role to an Active Directory group as a sited row. Both navigations are skipped by
 * Newtonsoft.Json, so a serialized link carries only its two key values and the inherited fields.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("RoleActiveDirectoryGroup")]
    [SimpleEntitySync]
    public class RoleActiveDirectoryGroup : SitedEntity
    {
        [ForeignKey(nameof(Role))]
        public Guid RoleId { get; set; }
        [JsonIgnore]
        public Role Role { get; set; }

        [ForeignKey(nameof(ActiveDirectoryGroup))]
        public Guid ActiveDirectoryGroupId { get; set; }
        [JsonIgnore]
        public ActiveDirectoryGroup ActiveDirectoryGroup { get; set; }
    }
}
