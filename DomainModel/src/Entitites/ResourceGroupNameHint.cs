/*
 * Stores one hint text for resource group names. It is marked for simple and administrative entity
 * synchronization and for import.
 */
using Common.Attributes;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
  [SimpleEntitySync]
  [AdministrativeEntitySync]
  [Table("ResourceGroupNameHint")]
  public class ResourceGroupNameHint : SitedEntity, IImportEntity, IEntity
  {
    /// <summary>
    /// ImportKey names Text itself as the import key, and Text is required with at most 100
    /// characters.
    /// </summary>
    [ImportKey(nameof(Text))]
    [MaxLength(100)]
    [Required]
    public string Text { get; set; }
  }
}
