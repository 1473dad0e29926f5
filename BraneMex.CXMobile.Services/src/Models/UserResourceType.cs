using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("UserResourceType")]
    public class UserResourceType : SitedEntity
    {
        [ForeignKey("User")]
        public Guid? UserId { get; set; }

        [JsonIgnore]
        public User? User { get; set; }

        /// <summary>
        /// The ForeignKey names the ResourceType navigation, and this property holds a resource
        /// type id.
        /// </summary>
        [ForeignKey("ResourceType")]
        public Guid ResourceTypeId { get; set; }

        [JsonIgnore]
        public ResourceType ResourceType { get; set; } = null!;
    }
}
