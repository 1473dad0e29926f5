/*
 * Adds a color enum and a CSS class name to the DictionaryItem base for entries of the
 * MissionPriority table, which Mission refers to through PriorityId.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
using Table = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace DomainModel.Entitites
{
    [@Table("MissionPriority")]
    public class MissionPriority : DictionaryItem
    {
        public MissionPriorityColorEnum Color { get; set; }

        public string CssClass { get; set; }
    }
}
