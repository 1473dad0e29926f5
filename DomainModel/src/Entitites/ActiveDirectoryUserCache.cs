/*
 * Stores a cached Active Directory user as a table row: SID and login are required, display name
 * is optional, and the user's group memberships are kept as a list of group SID strings that is
 * left out of JSON.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("ActiveDirectoryUserCache")]
    [SimpleEntitySync]
    public class ActiveDirectoryUserCache : SitedEntity
    {
        [Required]
        [MaxLength(256)]
        public string Sid { get; set; }

        [Required]
        [MaxLength(64)]
        public string Login { get; set; }

        [MaxLength(256)]
        public string DisplayName { get; set; }

        [JsonIgnore]
        public ICollection<string> GroupSids { get; set; }
    }
}
