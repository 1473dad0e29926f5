/*
 * Id and name of a special equipment item, copied from the entity in its only constructor.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources
{
    public class SpecialEquipmentContract
    {
        public Guid Id { get; set; }
        public string? Name { get; set; }
        public SpecialEquipmentContract(SpecialEquipment specialEquipment)
        {
            Id = specialEquipment.Id;
            Name = specialEquipment.Name;
        }
    }
}
