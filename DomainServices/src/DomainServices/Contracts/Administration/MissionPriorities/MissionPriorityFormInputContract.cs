/*
 * Carries mission priority form input and maps it both ways. FillFromEntity copies the entity into
 * the form, including Id. GetEntity writes the form back onto a given entity, or onto a new one
 * when none is passed. GetEntity never copies Id, so the target entity keeps its own identity.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.MissionPriorities;

public class MissionPriorityFormInputContract : IFormInputContract, IConvertableToEntity<MissionPriority>, IFillableFromEntity<MissionPriority>
{
    public Guid? Id { get; set; }

    public string Name { get; set; } = null!;

    public string? CssClass { get; set; } = null!;

    public MissionPriorityColorEnum Color { get; set; }

    public MissionPriorityFormInputContract()
    {

    }

    public MissionPriorityFormInputContract(MissionPriority missionPriority)
    {
        FillFromEntity(missionPriority);
    }

    /// <summary>
    /// Only Name, Color and CssClass are written; Id stays as the passed entity had it, or at the
    /// new entity's default.
    /// </summary>
    public MissionPriority GetEntity(MissionPriority? entity = null)
    {
        entity ??= new MissionPriority();

        entity.Name = Name;
        entity.Color = Color;
        entity.CssClass = CssClass;

        return entity;
    }

    public void FillFromEntity(MissionPriority entity)
    {
        Id = entity.Id;
        Name = entity.Name;
        Color = entity.Color;
        CssClass = entity.CssClass;
    }

    /// <summary>
    /// Uniqueness is keyed on Name alone; an unsaved record with a null Id is reported as
    /// Guid.Empty.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract() =>
      new(Id ?? Guid.Empty, new List<string?>() { Name });
}
