/*
 * Describes a timed piece of information in a mission's simulation: title, optional color, change
 * request and planned date. PlannedDate is not nullable, so every row carries a date, defaulting
 * to DateTime.MinValue if it is never set. MissionId and Mission carry the TemplateIgnoreClone
 * marker.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;

namespace DomainModel.Entitites
{
    [Table("SimulationInformation")]
    public class SimulationInformation : SitedEntity, IMissionPartEntity
    {
        #region SimulationInformation properties
        
        public Guid? SourceSimulationInformationIdValue { get; set; }
        public SimulationItemColorEnum? Color { get; set; }
        public string Title { get; set; }
        public string ChangeRequest { get; set; }
        public DateTime PlannedDate { get; set; }

        #endregion

        #region Navigation Properties

        [TemplateIgnoreClone]
        public Guid MissionId { get; set; }

        [TemplateIgnoreClone]
        public Mission Mission { get; set; }

        #endregion
    }
}
