/*
 * Stores a report definition with layout data, display name, main report name, and default and
 * visibility flags. It is soft-deleted through DeleteDate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites
{
  [SimpleEntitySync]
  [Table("Report")]
  public class Report : SitedEntity, IImportEntity, IEntity, IDeletableEntity, ISkipInitialSynchronizationEntity
  {
    /// <summary>
    /// Name is required and capped at 100 characters, the same cap as MainReport.
    /// </summary>
    [Required]
    [MaxLength(100)]
    public string Name { get; set; }

    public string LayoutData { get; set; }

    public string DisplayName { get; set; }

    [MaxLength(100)]
    public string MainReport { get; set; }

    public bool IsDefault { get; set; }

    public bool IsVisible { get; set; }

    [DeletedFlag]
    public DateTime? DeleteDate { get; set; }

    /// <summary>
    /// This is the per-row value behind ISkipInitialSynchronizationEntity.
    /// </summary>
    public bool SkipInitialSynchronization { get; set; }
  }
}
