/*
 * Carries document type form input and maps it both ways with the LandmarkObjectDocumentType
 * entity. FillFromEntity copies Id and Name into the form. GetEntity copies only Name back, onto
 * the given entity or onto a new one.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.ObjectManagement.DocumentType;

public class LandmarkObjectDocumentTypeFormInputContract : IFormInputContract, IConvertableToEntity<LandmarkObjectDocumentType>, IFillableFromEntity<LandmarkObjectDocumentType>
{
    public Guid? Id { get; set; }

    public string Name { get; set; } = null!;

    public LandmarkObjectDocumentTypeFormInputContract()
    {
    }

    public LandmarkObjectDocumentTypeFormInputContract(LandmarkObjectDocumentType landmarkObjectDocumentType)
    {
        FillFromEntity(landmarkObjectDocumentType);
    }

    /// <summary>
    /// Uniqueness is checked on Name; a form without an Id reports Guid.Empty.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract() =>
        new(Id ?? Guid.Empty, new List<string?>() { Name });

    /// <summary>
    /// Id is not written, so an existing entity keeps its key and a new one keeps its default.
    /// </summary>
    public LandmarkObjectDocumentType GetEntity(LandmarkObjectDocumentType? entity = null)
    {
        entity ??= new LandmarkObjectDocumentType();
        entity.Name = Name;

        return entity;
    }

    public void FillFromEntity(LandmarkObjectDocumentType entity)
    {
        Id = entity.Id;
        Name = entity.Name;
    }
}
