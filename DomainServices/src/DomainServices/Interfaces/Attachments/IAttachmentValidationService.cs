/*
 * Per-owner attachment checks: validating uploaded files, trimming a file list to the maximum
 * size, and reading the owner's total limit as a ByteSize.
 */
using ByteSizeLib;
using Common.Enums;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Interfaces.Attachments;

public interface IAttachmentValidationService
{
    Task Validate(IEnumerable<IFormFile> uploadedAttachments, AttachmentOwnerEnum attachmentOwner);
    Task<IEnumerable<FormFileContract>> TakeWhileMaximumSizeNotExceeded(IEnumerable<FormFileContract> uploadedAttachments,AttachmentOwnerEnum attachmentOwner);
    Task<ByteSize> GetTotalLimit(AttachmentOwnerEnum attachmentOwner);
}
