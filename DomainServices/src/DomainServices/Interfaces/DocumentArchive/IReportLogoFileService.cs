namespace DomainServices.Interfaces.DocumentArchive;

public interface IReportLogoFileService : IFileService
{
}
