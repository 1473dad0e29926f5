/*
 * Links a role to a user. UserId is nullable, so a row may hold a role without a user, while
 * RoleId is a non-nullable Guid and therefore required.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("UserResourceRole")]
    public class UserResourceRole : SitedEntity
    {
        [ForeignKey("User")]
        public Guid? UserId { get; set; }

        [JsonIgnore]
        public User? User { get; set; }

        [ForeignKey("Role")]
        public Guid RoleId { get; set; }

        [JsonIgnore]
        public Role? Role { get; set; }
    }
}
