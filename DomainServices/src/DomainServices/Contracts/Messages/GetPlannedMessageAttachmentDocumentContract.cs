/*
 * Wraps one archive file id as a nested object for attachment contracts.
 */
namespace DomainServices.Contracts.Messages;

public class GetPlannedMessageAttachmentDocumentContract
{
    public Guid FileId { get; set; }

    public GetPlannedMessageAttachmentDocumentContract(Guid fileId)
    {
        FileId = fileId;
    }
}
