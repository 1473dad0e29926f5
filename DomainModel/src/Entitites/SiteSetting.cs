/*
 * Stores one key and value per row for a site. Key is required, while Value may be null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("SiteSetting")]
    public class SiteSetting: SitedEntity
    {
        [Required]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
