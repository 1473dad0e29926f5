/*
 * Defines a dictionary entry for a radio channel, with a description, group name, explanation,
 * channel type, an external identifier and an optional speed-dial number.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
  [Table("RadioChannel")]
  public class RadioChannel : DictionaryItem, IExternalIdEntity
  {
    public string Description { get; set; }
    public string GroupName { get; set; }
    public string Explanation { get; set; }
    /// <summary>
    /// DefaultValue is metadata only: it does not initialize Type, which starts at the enum's zero
    /// value unless other code reads the attribute.
    /// </summary>
    [DefaultValue(RadioChannelTypeEnum.DMO)]
    public RadioChannelTypeEnum Type { get; set; }
    public string ExternalId { get; set; }
    public int? SpeedDial { get; set; }
  }
}
