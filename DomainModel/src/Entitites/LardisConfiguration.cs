/*
 * Stores a named IP and port endpoint with a log file name and a limit value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
  [Table("LardisConfiguration")]
  public class LardisConfiguration : SitedEntity
  {
    public string Name { get; set; }

    /// <summary>
    /// IP (position 1) and Port (position 2) form the unique index IX_IPAndPortUQ, so an IP may
    /// repeat only with a different port.
    /// </summary>
    [MaxLength(20), Index("IX_IPAndPortUQ", 1, IsUnique = true)]
    public string IP { get; set; }

    [Index("IX_IPAndPortUQ", 2, IsUnique = true)]
    public int Port { get; set; }

    public string LogFileName { get; set; }

    public int MaxHorizontalPositionUncertainly { get; set; }
  }
}
