/*
 * Vital-sign readings of a victim, all nullable so a missing reading differs from zero. The
 * history attribute ties this entity to the victim-parameters history provider, which logs each
 * changed field.
 */
using Common.Attributes;
using Common.Entities.Interfaces;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Entitites
{
    [LoggableHistoryEntity(Common.Enums.LoggableHistoryEntityEnum.VictimParameters)]
    [Table("VictimParameters")]
    public class VictimParameters : SitedEntity, IEntity, IHistorySavable
    {
        public int? HBlutdruck { get; set; }
        public int? LBlutdruck { get; set; }
        public int? Pulse { get; set; }
        public double? Temperature { get; set; }
        public double? BloodSugar { get; set; }
        public int? RespiratoryRate { get; set; }
        public int? OxygenSaturation { get; set; }

        /// <summary>
        /// Not stored. The history provider copies this note into the records of the next save and
        /// then clears it.
        /// </summary>
        [NotMapped]
        [TemplateIgnoreCloneAttribute]
        [Common.Attributes.TakeoverIgnoreCloneAttribute]
        public string HistoryInformation { get; set; }
    }
}
