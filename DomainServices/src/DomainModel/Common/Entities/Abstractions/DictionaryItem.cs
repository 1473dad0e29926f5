/*
 * Base for site-scoped entities that are matched on import by a required Name of at most 400
 * characters.
 */
using Common.Attributes;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace DomainModel.Common.Entities.Abstractions
{
    public abstract class DictionaryItem : SitedEntity, IImportEntity
    {
        [ImportKey("Name")]
        [MaxLength(400)]
        [Required]
        public string Name { get; set; }
    }
}
