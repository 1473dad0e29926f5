/*
 * Maps an object category both ways, between form input and the LandmarkObjectCategory entity,
 * with an optional ParentId for nesting. GetEntity writes Name, DeleteDate and ParentId, but never
 * Id. FillFromEntity reads the same three fields plus Id.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.ObjectManagement;

public class ObjectCategoryContract : IFormInputContract, IConvertableToEntity<LandmarkObjectCategory>, IFillableFromEntity<LandmarkObjectCategory>
{
    public Guid? Id { get; set; }

    public Guid? ParentId { get; set; }

    public string Name { get; set; } = null!;

    public DateTime? DeleteDate { get; set; }

    public ObjectCategoryContract()
    {
    }

    public ObjectCategoryContract(LandmarkObjectCategory landmarkObjectCategory)
    {
        FillFromEntity(landmarkObjectCategory);
    }

    /// <summary>
    /// Uniqueness uses Name alone, whatever the ParentId, so equal names under different parents
    /// are checked as one key.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract() =>
        new(Id ?? Guid.Empty, new List<string?>() { Name });

    public LandmarkObjectCategory GetEntity(LandmarkObjectCategory? entity = null)
    {
        entity ??= new LandmarkObjectCategory();
        entity.Name = Name;
        // DeleteDate and ParentId are copied even when null, so a form without them clears both on
        // an existing entity.
        entity.DeleteDate = DeleteDate;
        entity.ParentId = ParentId;

        return entity;
    }

    public void FillFromEntity(LandmarkObjectCategory entity)
    {
        Id = entity.Id;
        Name = entity.Name;
        DeleteDate = entity.DeleteDate;
        ParentId = entity.ParentId;
    }
}
