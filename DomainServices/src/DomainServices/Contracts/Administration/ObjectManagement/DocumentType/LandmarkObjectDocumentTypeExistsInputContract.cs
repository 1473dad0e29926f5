/*
 * Query input holding a name to look up and an optional ExcludeId; it has no logic of its own.
 */
namespace DomainServices.Contracts.Administration.ObjectManagement.DocumentType;

public class LandmarkObjectDocumentTypeExistsInputContract
{
    public string Name { get; set; } = null!;

    public Guid? ExcludeId { get; set; } = null!;
}
