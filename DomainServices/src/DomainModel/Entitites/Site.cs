/*
 * Persisted site record in the Site table, with a required code and name and three independent
 * flags; SitedEntity rows reference it by SiteId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("Site")]
    public class Site : DomainModel.Common.Entities.Abstractions.Entity
    {
        [Required]
        public string Code { get; set; }

        [Required]
        public string Name { get; set; }

        public bool IsActive { get; set; }

        public bool IsTemplate { get; set; }

        public bool IsSystem { get; set; }
    }
}
