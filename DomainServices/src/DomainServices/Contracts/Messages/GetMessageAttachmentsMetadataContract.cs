/*
 * Wraps the attachment metadata of a message in a single Files sequence.
 */
using DomainServices.Dto.Messages;

namespace DomainServices.Contracts.Messages
{
	public class GetMessageAttachmentsMetadataContract
	{
		public IEnumerable<MessageAttachmentContract> Files { get; set; }
	}
}
