namespace DomainServices.Interfaces.DocumentArchive;

public interface IMapImageFileService : IFileService
{
}
