/*
 * Describes one scripted event of a mission's simulation, with numbering, title, expected
 * reaction, timeline visibility, optional start and end dates and an optional map position. The
 * position fields have private setters, so SetMapPosition is the only way to change them, and it
 * sets all three together.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;

namespace DomainModel.Entitites
{
    [Table("SimulationEvent")]
    public class SimulationEvent : SitedEntity, IGeoLocalizableEntity, IMissionPartEntity
    {
        #region Simulation Event Properties
        
        public Guid? SourceSimulationEventIdValue { get; set; }
        public SimulationItemColorEnum? Color { get; set; }
        public string LocalNumber { get; set; }
        public string GlobalNumber { get; set; }
        public bool IsJoker { get; set; }
        public string Title { get; set; }
        public string ExpectedReaction { get; set; }
        public bool IsVisibleInTimeline { get; set; }
        public string ChangeRequest { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        public double? MapLongitude { get; private set; }
        public double? MapLatitude { get; private set; }
        public string MapAddress { get; private set; }

        /// <summary>
        /// Deconstructs the location into longitude, latitude and address, discarding its fourth
        /// component. A null argument falls back to GeoLocation.Empty, so every call overwrites all
        /// three fields either with the given position or with the Empty values.
        /// </summary>
        public void SetMapPosition(GeoLocation geoLocation)
        {
            (MapLongitude, MapLatitude, MapAddress, _) = geoLocation ?? GeoLocation.Empty;
        }

        #endregion

        #region Navigation Properties

        [TemplateIgnoreClone]
        public Guid MissionId { get; set; }

        [TemplateIgnoreClone]
        public Mission Mission { get; set; }

        #endregion
    }
}
