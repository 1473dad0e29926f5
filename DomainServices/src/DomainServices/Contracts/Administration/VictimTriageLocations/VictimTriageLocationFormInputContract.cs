/*
 * Carries the form data for one triage location between the administration form and the
 * VictimTriageLocation entity. FillFromEntity copies the entity into the contract, and GetEntity
 * copies the values back into either a given entity or a new one. GetUniqueValueContract supplies
 * the location name for a uniqueness check.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.VictimTriageLocations;

public class VictimTriageLocationFormInputContract : IFormInputContract, IConvertableToEntity<VictimTriageLocation>, IFillableFromEntity<VictimTriageLocation>
{
    /// <summary>
    /// Id místa tríáže
    /// </summary>
    public Guid? Id { get; set; }
    /// <summary>
    /// Název místa tríáže
    /// </summary>
    public string Name { get; set; } = null!;
    /// <summary>
    /// Pořadí místa tríáže
    /// </summary>
    public int Order { get; set; }

    public VictimTriageLocationFormInputContract()
    {
    }

    public VictimTriageLocationFormInputContract(VictimTriageLocation victimTriageLocation)
    {
        this.FillFromEntity(victimTriageLocation);
    }

    /// <inheritdoc/>
    public UniqueValueContract GetUniqueValueContract()
    {
        // A location that has not been saved yet has no Id, so Guid.Empty is passed instead. The
        // name is the only value supplied.
        return new UniqueValueContract(this.Id ?? Guid.Empty, new() { Name.ToString() });
    }

    /// <summary>
    /// Id is never written here, so updating an existing entity cannot change its identity.
    /// </summary>
    public VictimTriageLocation GetEntity(VictimTriageLocation? entity = null)
    {
        if (entity == null)
        {
            entity = new VictimTriageLocation();
        }

        entity.Name = this.Name;
        entity.Order = this.Order;

        return entity;
    }

    public void FillFromEntity(VictimTriageLocation entity)
    {
        this.Id = entity.Id;
        this.Name = entity.Name;
        this.Order = entity.Order;
    }
}
