/*
 * Assigns a role to a user and flags whether it is the main one. Both keys are nullable, so a row
 * may lack either side, and Newtonsoft.Json skips the navigations.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("UserRole")]
    [AdministrativeEntitySync]
    public class UserRole: SitedEntity
    {
        public bool IsMain { get; set; }

        [ForeignKey(nameof(User))]
        public Guid? UserId { get; set; }

        [JsonIgnore]
        public User User { get; set; }

        [ForeignKey(nameof(Role))]
        public Guid? RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }
    }
}
