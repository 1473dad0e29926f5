/*
 * Stores a cached Active Directory group as a table row: a required SID and name, plus the SIDs of
 * its parent groups, kept as plain strings rather than entity links and left out of JSON.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("ActiveDirectoryGroupCache")]
    [SimpleEntitySync]
    public class ActiveDirectoryGroupCache : SitedEntity
    {
        [Required]
        [MaxLength(256)]
        public string Sid { get; set; }

        [Required]
        [MaxLength(64)]
        public string Name { get; set; }

        [JsonIgnore]
        public ICollection<string> ParentSids { get; set; }
    }
}
