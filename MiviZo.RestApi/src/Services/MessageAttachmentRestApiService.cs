/*
 * Serves message attachments to the REST layer by bridging REST contracts, the attachment
 * repository and the attachment domain service. Add checks the content size against a configured
 * limit, maps the attachment type to a MIME type and hands the request to the domain service.
 * Every read method goes through GetMessageAttachmentForRestApi, which filters stored attachment
 * records by message and optionally by id or external id, then downloads each file and maps it
 * back. IsExternalIdUnique checks whether an external id is already used within one message.
 */
using MiviZo.RestApi.Contracts.Message;
using MiviZo.RestApi.Helpers;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages;
using Microsoft.Extensions.Configuration;

namespace MiviZo.RestApi.Services
{
    public class MessageAttachmentRestApiService : IMessageAttachmentRestApiService
    {
        /// <summary>
        /// Fallback limit of 50,000,000 bytes, used when the configuration key is absent.
        /// </summary>
        private const int defaultMaxFileSizeInBytes = 50000000;
        private readonly int maxFileSizeInBytes;

        private readonly IRepository<MessageAttachment> messageAttachmentRepository;
        private readonly IMessageAttachmentService messageAttachmentService;
        private readonly IConfiguration configuration;

        private string maxFileSizeKey => "DocumentArchive:MaximumFileSizeInBytes";

        public MessageAttachmentRestApiService(IRepository<MessageAttachment> messageAttachmentRepository,
            IMessageAttachmentService messageAttachmentService,
            IConfiguration configuration)
        {
            this.messageAttachmentRepository = messageAttachmentRepository;
            this.messageAttachmentService = messageAttachmentService;
            this.configuration = configuration;
            // GetValue<int?> yields null for a missing key, so the default applies; a configured
            // value such as 10485760 replaces it.
            maxFileSizeInBytes = configuration.GetValue<int?>(maxFileSizeKey) ?? defaultMaxFileSizeInBytes;
        }

        public async Task<AddOperationResultContract> Add(MessageAttachmentRestApiContract contract, Guid messageId)
        {
            // Content exactly at the limit is accepted. An oversized upload gets a failure result
            // with an empty Guid instead of an exception.
            if (contract.Content.Length > maxFileSizeInBytes)
            {
                return new AddOperationResultContract(Guid.Empty, false, $"Maximum file size ({maxFileSizeInBytes}B) exceeded.");
            }

            var contractToAdd = new AddMessageAttachmentContract
            {
                Content = contract.Content,
                MimeType = MessageAttachmentTypeMapHelper.GetMimeType(contract.AttachmentType),
                Name = contract.Name,
                MessageId = messageId,
                ExternalId = contract.ExternalId,
            };
            return await messageAttachmentService.Add(contractToAdd);
        }

        public async Task<MessageAttachmentRestApiContract> Get(Guid id, Guid messageId)
        {
            // Returns the first match, or null when no attachment of this message has the given
            // id.
            return (await GetMessageAttachmentForRestApi(messageId, id)).FirstOrDefault();
        }

        public async Task<List<MessageAttachmentRestApiContract>> Get(Guid messageId)
        {
            return await GetMessageAttachmentForRestApi(messageId);
        }

        public async Task<MessageAttachmentRestApiContract> GetByExternalId(string externalId, Guid messageId)
        {
            return (await GetMessageAttachmentForRestApi(messageId, externalId: externalId)).FirstOrDefault();
        }

        public async Task<List<MessageAttachmentRestApiContract>> GetMessageAttachmentForRestApi(Guid messageId, Guid? id = null, string? externalId = null)
        {
            var query = messageAttachmentRepository.GetAll()
                .Where(r => r.MessageId == messageId);
            // The filters are combined with AND, so an id only matches within the given message.
            if (id.HasValue)
                query = query.Where(r => r.Id == id);

            // A null or empty externalId adds no filter. GetByExternalId with "" therefore returns
            // the message's first attachment.
            if (!string.IsNullOrEmpty(externalId))
                query = query.Where(r => r.ExternalId == externalId);

            var result = new List<MessageAttachmentRestApiContract>();
            // Materializes the records before the loop, so each file download is awaited one after
            // another.
            var queryResult = query.ToList();

            foreach (var messageAttachment in queryResult)
            {
                // Content, size and type come from the downloaded archive file, not from the
                // stored record. The type is mapped back from the returned MIME type.
                var downloadResultContract = await messageAttachmentService.DownloadAttachment(new FileLocationContract
                {
                    FileId = messageAttachment.DocumentArchiveFileId,
                    ParentDirectoryPath = string.Empty,
                });
                result.Add(new MessageAttachmentRestApiContract
                {
                    Content = downloadResultContract.Content,
                    SizeBytes = downloadResultContract.SizeBytes,
                    AttachmentType = MessageAttachmentTypeMapHelper.GetMessageAttachmentType(downloadResultContract.MimeType),
                    Id = messageAttachment.Id,
                    MessageId = messageAttachment.MessageId,
                    Name = messageAttachment.Name,
                    ExternalId = messageAttachment.ExternalId,
                });
            }

            return result;
        }

        public async Task<bool> IsExternalIdUnique(string externalId, Guid messageId)
        {
            // Uniqueness is scoped to one message, so the same external id on a different message
            // still counts as unique.
            return !await messageAttachmentRepository.AnyAsync(o => o.ExternalId == externalId && o.MessageId == messageId);
        }
    }
}
