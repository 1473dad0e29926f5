/*
 * Links a special equipment item to a landmark object, with an optional supplied quantity, a note,
 * a nullable delete date and a history list.
 */
using System;
using System.Collections.Generic;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites.Messages
{
    public class LandmarkObjectEquipment : SitedEntity, IDeletableEntity, IEntity
    {
        public decimal? Supplied { get; set; }
        public string AdditionalInfo { get; set; }

        public DateTime? DeleteDate { get; set; }

        public SpecialEquipment SpecialEquipment { get; set; }
        public Guid SpecialEquipmentId { get; set; }

        public LandmarkObject LandmarkObject { get; set; }
        public Guid LandmarkObjectId { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so entries can be added right after
        /// construction.
        /// </summary>
        public List<LandmarkObjectEquipmentHistory> LandmarkObjectEquipmentHistory { get; set; } = new();
    }
}
