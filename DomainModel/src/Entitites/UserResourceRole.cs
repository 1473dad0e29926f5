/*
 * Links a user to a role. UserId is nullable while RoleId is not, so a row may name a role with no
 * user, and Newtonsoft.Json skips both navigations.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("UserResourceRole")]
    [AdministrativeEntitySync]
    public class UserResourceRole: SitedEntity
    {
        [ForeignKey(nameof(User))]
        public Guid? UserId { get; set; }

        [JsonIgnore]
        public User User { get; set; }
        
        [ForeignKey(nameof(Role))]
        public Guid RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }
    }
}
