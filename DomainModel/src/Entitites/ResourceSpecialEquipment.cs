/*
 * Links a resource to an item of special equipment with a decimal amount. Both link IDs are
 * nullable, so a row may lack either side, and the links are kept out of JSON.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("ResourceSpecialEquipment")]
    [AdministrativeEntitySync]
    public class ResourceSpecialEquipment : SitedEntity
    {

        public decimal Amount { get; set; }

        [JsonIgnore]
        public Guid? ResourceId { get; set; }
        [JsonIgnore]
        public Resource Resource { get; set; }

        [JsonIgnore]
        public Guid? SpecialEquipmentId { get; set; }
        [JsonIgnore]
        public SpecialEquipment SpecialEquipment { get; set; }


    }
}
