/*
 * Adds to the file service: reading metadata and content by location, and storing metadata and raw
 * bytes under an id.
 */
using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Interfaces.DocumentArchive;

public interface IDocumentArchiveFileService : IFileService
{
    Task<FileMetadataDto> GetFileMetadata(FileLocationDto fileLocationDto);
    Task<FileDownloadDto> GetFileContent(FileLocationDto fileLocationDto);
    Task CreateFileMetaDate(FileMetadataDto fileMetadata);
    Task CreateFileContent(Guid contractId, byte[] toArray);
}
