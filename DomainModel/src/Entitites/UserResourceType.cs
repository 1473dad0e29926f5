/*
 * Links a user to a resource type. UserId is nullable, so a row can exist without a user, while
 * the non-nullable ResourceTypeId always holds a value. Newtonsoft.Json skips both navigations.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("UserResourceType")]
    [AdministrativeEntitySync]
    public class UserResourceType : SitedEntity
    {
        [ForeignKey(nameof(User))]
        public Guid? UserId { get; set; }

        [JsonIgnore]
        public User User { get; set; }
        
        /// <summary>
        /// The ForeignKey attribute names the ResourceType navigation on this class.
        /// </summary>
        [ForeignKey(nameof(ResourceType))]
        public Guid ResourceTypeId { get; set; }

        [JsonIgnore]
        public ResourceType ResourceType { get; set; }
    }
}
