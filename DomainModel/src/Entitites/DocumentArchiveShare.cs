/*
 * Records one share of a document archive item with its access level, directory flag and optional
 * department station; InheritedFrom marks a share taken from another, which IsInherited reports
 * without a column.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
  public class DocumentArchiveShare : SitedEntity
  {
    /// <summary>
    /// DefaultValue is only metadata, so new instances still start false until set.
    /// </summary>
    [DefaultValue(true)]
    public bool HasFullAccess { get; set; }
    [DefaultValue(true)]
    public bool IsDirectory { get; set; }

    [Required]
    [TakeoverIgnoreClone]
    public Guid DocumentArchiveId { get; set; }

    public Guid? InheritedFrom { get; set; }

    [NotMapped]
    public bool IsInherited => InheritedFrom.HasValue;

    [ForeignKey(nameof(DepartmentStation))]
    public Guid? DepartmentStationId { get; set; }

    [JsonIgnore]
    [TakeoverIgnoreClone]
    public DepartmentStation DepartmentStation { get; set; }
  }
}
