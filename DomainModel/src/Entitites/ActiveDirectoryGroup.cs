/*
 * Maps an Active Directory group, identified by its SID and name, to a table and links it to
 * roles, department stations and user types through three join-entity collections.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("ActiveDirectoryGroup")]
    [SimpleEntitySync]
    public class ActiveDirectoryGroup : SitedEntity
    {
        [Required]
        [MaxLength(256)]
        public string Sid { get; set; }

        [Required]
        [MaxLength(64)]
        public string Name { get; set; }

        /// <summary>
        /// The join collections are excluded from JSON, so a serialized group carries only its SID,
        /// name and inherited fields.
        /// </summary>
        [JsonIgnore]
        public ICollection<RoleActiveDirectoryGroup> RoleActiveDirectoryGroups { get; set; }

        [JsonIgnore]
        public ICollection<DepartmentStationActiveDirectoryGroup> DepartmentStationActiveDirectoryGroups { get; set; }

        [JsonIgnore]
        public ICollection<UserTypeActiveDirectoryGroup> UserTypeActiveDirectoryGroups { get; set; }
    }
}
