/*
 * Holds a login, password salt and encrypted password for a resource's stream, tied to one
 * resource by a non-nullable ID, and owns its stream URLs.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("ResourceStream")]
    public class ResourceStream : SitedEntity
    {
        public string Login { get; set; }
        public string PasswordSalt { get; set; }  // n.b. nemusí být UTF8 string
        public string EncryptedPassword { get; set; }  // n.b. nemusí být UTF8 string
        public Guid ResourceId { get; set; }
        public Resource Resource { get; set; }

        /// <summary>
        /// InverseProperty pairs this list with ResourceStreamUrl.ResourceStream, so EF Core treats
        /// both as one relationship.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("ResourceStream")]
        public IList<ResourceStreamUrl> Urls { get; set; }
    }
}
