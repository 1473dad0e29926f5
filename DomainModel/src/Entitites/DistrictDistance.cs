/*
 * Stores a TimeSpan between two required districts, each linked through an explicit Guid foreign
 * key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("DistrictDistance")]
    public class DistrictDistance : SitedEntity
    {
        #region Properties
        public System.TimeSpan DistanceTime { get; set; }

        /// <summary>
        /// The foreign key ids are left out of JSON output, while the District navigations
        /// themselves are serialized.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("DistrictOne")]
        public Guid DistrictOneId { get; set; }

        [Required]
        public District DistrictOne { get; set; }

        [JsonIgnore]
        [ForeignKey("DistrictTwo")]
        public Guid DistrictTwoId { get; set; }

        [Required]
        public District DistrictTwo { get; set; }

        #endregion
    }
}
