/*
 * Stores one injury point of a victim as two short coordinates, with an optional victim link
 * hidden from JSON.
 */
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("VictimInjuryPoint")]
    public class VictimInjuryPoint : SitedEntity
    {
        public short X { get; set; }

        public short Y { get; set; }

        [JsonIgnore]
        public Victim Victim { get; set; }

        /// <summary>
        /// Nullable, so a point can exist without a victim.
        /// </summary>
        [JsonIgnore]
        public Guid? VictimId { get; set; }
    }
}
