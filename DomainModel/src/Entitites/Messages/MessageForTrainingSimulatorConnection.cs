/*
 * Links two training simulator messages as a pair, Item1 and Item2; their ids are not nullable, so
 * both are required. JsonIgnore excludes every id and navigation here from the JSON.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageForTrainingSimulatorConnection")]
    public class MessageForTrainingSimulatorConnection : SitedEntity
    {
        [JsonIgnore]
        public Guid Item1Id { get; set; }
        
        [JsonIgnore]
        public MessageForTrainingSimulator Item1 { get; set; }

        [JsonIgnore]
        public Guid Item2Id { get; set; }
        
        [JsonIgnore]
        public MessageForTrainingSimulator Item2 { get; set; }
    }
}
