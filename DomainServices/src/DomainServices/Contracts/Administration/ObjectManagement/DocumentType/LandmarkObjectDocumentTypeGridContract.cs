/*
 * Reduces a document type entity to Id and Name for one grid row.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.ObjectManagement.DocumentType;

public class LandmarkObjectDocumentTypeGridContract
{
    public Guid Id { get; set; }

    public string Name { get; set; } = null!;

    public LandmarkObjectDocumentTypeGridContract(LandmarkObjectDocumentType landmarkObjectType)
    {
        Id = landmarkObjectType.Id;
        Name = landmarkObjectType.Name;
    }
}
