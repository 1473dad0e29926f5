/*
 * Records that a user was assigned to a victim, using two required foreign keys with their
 * navigations. All four members are JsonIgnore, so none of them appear in Newtonsoft output.
 */
using Common.Attributes;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("VictimAssignedUserHistory")]
    public class VictimAssignedUserHistory : SitedEntity
    {
        /// <summary>
        /// Victim ID
        /// </summary>
        [JsonIgnore]
        [ForeignKey("Victim")]
        public Guid VictimId { get; set; }

        [JsonIgnore]
        public Victim Victim { get; set; }

        /// <summary>
        /// ForeignKey names the AssignedUser navigation, so this id is bound to it explicitly
        /// rather than by naming convention.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("AssignedUser")]
        public Guid AssignedUserId { get; set; }

        [JsonIgnore]
        public User AssignedUser { get; set; }
    }
}
