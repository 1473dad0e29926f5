/*
 * Moves special equipment data between form input and the SpecialEquipment entity in both
 * directions, and builds a uniqueness check value from the id and name.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.SpecialEquipments;

public class SpecialEquipmentFormInputContract :
    IFormInputContract,
    IConvertableToEntity<SpecialEquipment>,
    IFillableFromEntity<SpecialEquipment>
{
    public Guid? Id { get; set; }
    public string? UnitOfMeasure { get; set; }
    public string? AdditionalInfo { get; set; }
    public string? Name { get; set; }
    public SpecialEquipmentFormInputContract()
    {
    }

    public SpecialEquipmentFormInputContract(SpecialEquipment specialEquipment)
    {
        // Reuses FillFromEntity, so this constructor and later refills copy the same fields.
        FillFromEntity(specialEquipment);
    }

    /// <summary>
    /// With no entity, a new one is created; otherwise the given entity is overwritten in place. Id
    /// is never written to the entity, so an existing entity keeps its own identity.
    /// </summary>
    public SpecialEquipment GetEntity(SpecialEquipment? entity = null)
    {
        if (entity == null)
        {
            entity = new SpecialEquipment();
        }

        entity.UnitOfMeasure = UnitOfMeasure;
        entity.AdditionalInfo = AdditionalInfo;
        entity.Name = Name;
        return entity;
    }

    /// <summary>
    /// Unlike GetEntity, this also copies Id, so a form filled from an entity refers back to it.
    /// </summary>
    public void FillFromEntity(SpecialEquipment entity)
    {
        Id = entity.Id;
        UnitOfMeasure = entity.UnitOfMeasure;
        AdditionalInfo = entity.AdditionalInfo;
        Name = entity.Name;
    }

    public UniqueValueContract GetUniqueValueContract()
    {
        // A missing Id becomes Guid.Empty. Because of the null-forgiving operator, a null Name
        // still goes into the list as a null entry.
        return new UniqueValueContract(Id.GetValueOrDefault(), new List<string> { Name! });
    }
}
