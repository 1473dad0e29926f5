/*
 * Attachment metadata for a simulation message. The base contract builds it from a document
 * archive metadata DTO, and the file category is added alongside.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.DocumentArchive.Files;
using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

public class SimulationMessageAttachmentContract : GetFileMetadataResultContract
{
    public FileCategoryEnum FileCategory { get; set; }

    public SimulationMessageAttachmentContract(FileMetadataDto metadataDto, FileCategoryEnum fileCategory) : base(
        metadataDto)
    {
        FileCategory = fileCategory;
    }
}
