/*
 * Links a special equipment item to a resource with an amount, and adds the equipment's name, unit
 * and extra info for display or import.
 */
using Common.Attributes.Validation;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources
{
    public class ResourceSpecialEquipmentContract
    {
        public string? ExternalId { get; set; }
        public Guid? SpecialEquipmentId { get; set; }
        public Guid? ResourceId { get; set; }
        public decimal Amount { get; set; }
        public string? SpecialEquipmentName { get; set; }
        public string? UnitOfMeasure { get; set; }
        public string? AdditionalInfo { get; set; }

        public ResourceSpecialEquipmentContract() { }

        /// <summary>
        /// Copies only the amount, both ids and the name, so ExternalId, UnitOfMeasure and
        /// AdditionalInfo stay null. The name is null when the SpecialEquipment navigation is null.
        /// </summary>
        public ResourceSpecialEquipmentContract(ResourceSpecialEquipment resourceSpecialEquipment)
        {
            Amount = resourceSpecialEquipment.Amount;
            SpecialEquipmentId = resourceSpecialEquipment.SpecialEquipmentId;
            ResourceId = resourceSpecialEquipment.ResourceId;
            SpecialEquipmentName = resourceSpecialEquipment.SpecialEquipment?.Name;
        }
    }
}
