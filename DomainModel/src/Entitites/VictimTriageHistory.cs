/*
 * Records a triage value for a victim, optionally tied to a triage location used as the collection
 * point. Both references and their ids are JsonIgnore. The navigations and VictimId also skip
 * takeover cloning, while CollectionPointTriageId does not.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;

namespace DomainModel.Entitites
{
    [Table("VictimTriageHistory")]
    public class VictimTriageHistory: SitedEntity
    {


        [JsonIgnore]
        [TakeoverIgnoreClone]
        public VictimTriageLocation CollectionPointTriage { get; set; }
        [JsonIgnore]
        [ForeignKey("CollectionPointTriage")]
        public Guid? CollectionPointTriageId { get; set; }
        /// <summary>
        /// TriageEnum is the only member this class declares that Newtonsoft JSON serializes.
        /// </summary>
        public VictimTriageEnum TriageEnum { get; set; }

        [JsonIgnore]
        [TakeoverIgnoreClone]
        public Victim Victim { get; set; }

        [JsonIgnore]
        [ForeignKey("Victim")]
        [TakeoverIgnoreClone]
        public Guid? VictimId { get; set; }

    }
}
