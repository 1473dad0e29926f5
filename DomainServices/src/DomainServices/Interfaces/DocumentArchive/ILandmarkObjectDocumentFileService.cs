namespace DomainServices.Interfaces.DocumentArchive;

public interface ILandmarkObjectDocumentFileService : IFileService
{
}
