/*
 * Extends archive file metadata with the file's category. The base constructor maps the metadata
 * DTO, and the category is kept next to it.
 */
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions.Dtos;
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Contracts.ObjectManagement.Tasks;

public class LandmarkObjectManagerTaskAttachmentContract : GetFileMetadataResultContract
{
    public FileCategoryEnum FileCategory { get; set; }

    public LandmarkObjectManagerTaskAttachmentContract(FileMetadataDto metadataDto, FileCategoryEnum fileCategory)
        : base(metadataDto)
    {
        FileCategory = fileCategory;
    }
}
