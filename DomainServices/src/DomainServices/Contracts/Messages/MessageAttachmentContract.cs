/*
 * Extends the file metadata result contract with a file category, so a message attachment is an
 * archive file description plus its category.
 */
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions.Dtos;
using DomainServices.Contracts.DocumentArchive.Files;

namespace DomainServices.Contracts.Messages;

public class MessageAttachmentContract : GetFileMetadataResultContract
{
    public FileCategoryEnum FileCategory { get; set; }

    public MessageAttachmentContract() : base()
    {
    }

    /// <summary>
    /// The base constructor fills the metadata fields from the DTO; only the category is set here.
    /// </summary>
    public MessageAttachmentContract(FileMetadataDto metadataDto, FileCategoryEnum fileCategory) : base(metadataDto)
    {
        FileCategory = fileCategory;
    }
}
