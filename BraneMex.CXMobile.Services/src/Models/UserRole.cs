/*
 * Join row between a user and a role, reached through User.UserRoles. Both ids are nullable, so EF
 * treats both relations as optional, and IsMain flags a main role.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("UserRole")]
    public class UserRole : SitedEntity
    {
        public bool IsMain { get; set; }
        [ForeignKey("User")]
        public Guid? UserId { get; set; }

        [JsonIgnore]
        public User? User { get; set; }

        [ForeignKey("Role")]
        public Guid? RoleId { get; set; }

        [JsonIgnore]
        public Role? Role { get; set; }
    }
}
