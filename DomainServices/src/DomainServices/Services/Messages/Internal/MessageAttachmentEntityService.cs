/*
 * Collects archive metadata for message attachment entities, grouped by file category, with one
 * archive lookup and one metadata call per category.
 */
using Common.Enums.EntityEnums;
using Common.Extensions;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DomainModel.Common.Entities.Interfaces;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Messages.Internal;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal;

internal class MessageAttachmentEntityService : IMessageAttachmentEntityService
{
    private readonly IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory;

    public MessageAttachmentEntityService(IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory)
    {
        this.fileCategoryDocumentArchiveFactory = fileCategoryDocumentArchiveFactory;
    }

    public async Task<IDictionary<FileCategoryEnum, IEnumerable<FileMetadataDto>>> GetFilesMetadata(IEnumerable<IMessageAttachmentEntity> messageAttachmentEntities)
    {
        var result = new Dictionary<FileCategoryEnum, IEnumerable<FileMetadataDto>>();

        // The result has a key only for categories present in the input, and an empty input yields
        // an empty dictionary. Grouping makes each key unique, so Add never meets a duplicate.
        var idsGroupedByCategory = messageAttachmentEntities
            .Select(x => (x.DocumentArchiveFileId, x.FileCategory))
            .GroupBy(x => x.FileCategory)
            .ToList();

        foreach (var group in idsGroupedByCategory)
        {
            IDocumentArchive documentArchive = await fileCategoryDocumentArchiveFactory.Create(group.Key);
            var messageAttachmentsIds = group.Select(x => x.DocumentArchiveFileId).ToList();
            result.Add(group.Key, await documentArchive.GetFilesMetadata(messageAttachmentsIds));
        }

        return result;
    }
}
