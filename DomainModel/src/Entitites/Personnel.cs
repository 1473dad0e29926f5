/*
 * Stores a person with required first and last names, a resource type, an optional symbol, an SCBA
 * flag and a service type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
  [Table("Personnel")]
  public class Personnel : SitedEntity
  {
    [Required]
    [MaxLength(50)]
    public string FirstName { get; set; }

    [Required]
    [MaxLength(100)]
    public string LastName { get; set; }

    public Guid ResourceTypeId { get; set; }

    [JsonIgnore]
    public ResourceType ResourceType { get; set; }

    /// <summary>
    /// SymbolId is JSON-ignored along with Symbol, so serialized personnel carry no symbol
    /// reference, unlike ResourceTypeId.
    /// </summary>
    [JsonIgnore]
    public Guid? SymbolId { get; set; }

    [JsonIgnore]
    public Symbol Symbol { get; set; }

    public bool HasScba { get; set; }

    public ResourceServicesEnum ServiceType { get; set; }
  }
}
