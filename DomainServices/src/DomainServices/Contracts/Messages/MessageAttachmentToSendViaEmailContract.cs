/*
 * Pairs a file name with its raw bytes for an email attachment.
 */
namespace DomainServices.Contracts.Messages;

public class MessageAttachmentToSendViaEmailContract
{
    public string Name { get; set; }
    public byte[] Data { get; set; }
}
