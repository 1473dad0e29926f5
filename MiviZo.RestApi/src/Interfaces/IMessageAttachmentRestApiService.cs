/*
 * Declares the asynchronous operations for reading and adding attachments of one message. Each
 * operation is scoped by the message id passed beside the attachment key.
 */
using MiviZo.RestApi.Contracts.Message;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IMessageAttachmentRestApiService
{
    Task<MessageAttachmentRestApiContract> Get(Guid id, Guid messageId);
    Task<MessageAttachmentRestApiContract> GetByExternalId(string externalId, Guid messageId);
    /// <summary>
    /// Without an attachment id, this overload returns a list for the whole message.
    /// </summary>
    Task<List<MessageAttachmentRestApiContract>> Get(Guid messageId);
    Task<AddOperationResultContract> Add(MessageAttachmentRestApiContract contract, Guid messageId);
    Task<bool> IsExternalIdUnique(string externalId, Guid messageId);
}
