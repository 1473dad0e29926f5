/*
 * A join row that makes a resource a member of a resource group template, with a flag marking
 * whether that member leads the group.
 */
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
  [Table("ResourceGroupTemplateMember")]
  public class ResourceGroupTemplateMember : SitedEntity
  {
    public bool IsGroupLeadingResource { get; set; }

    /// <summary>
    /// Both keys are non-nullable Guids, so a member row always names one resource and one
    /// template, and Required does not reject Guid.Empty.
    /// </summary>
    [Required]
    public Guid ResourceId { get; set; }

    [JsonIgnore]
    public Resource Resource { get; set; }

    [Required]
    public Guid ResourceGroupTemplateId { get; set; }

    [JsonIgnore]
    public ResourceGroupTemplate ResourceGroupTemplate { get; set; }
  }
}
