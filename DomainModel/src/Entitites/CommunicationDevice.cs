/*
 * Device entity in its own table, marked with IImportEntity, identified by a required MonitoringId
 * of at most 400 characters plus free-text description and OPTA fields.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites;

[Table(nameof(CommunicationDevice))]
public class CommunicationDevice : SitedEntity, IImportEntity
{
    [MaxLength(400)]
    [Required]
    public string MonitoringId { get; set; }
    public string Description { get; set; }
    public string OPTA { get; set; }
}
