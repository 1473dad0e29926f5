/*
 * A join row that assigns one resource device to one resource group template.
 */
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
  [Table("ResourceGroupTemplateDevice")]
  public class ResourceGroupTemplateDevice : SitedEntity
  {
    /// <summary>
    /// Required on a non-nullable Guid never fails validation, because the property always has a
    /// value, and Guid.Empty passes.
    /// </summary>
    [Required]
    public Guid ResourceGroupTemplateId { get; set; }

    [JsonIgnore]
    public ResourceGroupTemplate ResourceGroupTemplate { get; set; }

    [Required]
    public Guid ResourceDeviceId { get; set; }

    [JsonIgnore]
    public ResourceDevice ResourceDevice { get; set; }
  }
}
