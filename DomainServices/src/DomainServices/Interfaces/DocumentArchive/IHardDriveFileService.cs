namespace DomainServices.Interfaces.DocumentArchive;

public interface IHardDriveFileService : IFileService
{
}
