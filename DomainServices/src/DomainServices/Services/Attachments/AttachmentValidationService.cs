/*
 * Limits the total size of uploaded attachments for each kind of owner. It can reject a whole
 * upload batch with a validation error, or it can cut a list down to the leading files that fit.
 * Both paths first get the limit from GetTotalLimit. That method reads the maximum-size setting
 * and picks the message or landmark-object-task figure, treating it as mebibytes.
 */
using ByteSizeLib;
using Common;
using Common.Enums;
using Common.Exceptions;
using Common.Extensions;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Attachments;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Services.Attachments;

internal class AttachmentValidationService : IAttachmentValidationService
{
    /// <summary>
    /// Fallback limit in mebibytes, used for any owner other than Message and LandmarkObjectTask.
    /// </summary>
    public const int DefaultTotalLimitInMegabytes = 10;

    private readonly ISiteSettingsProvider siteSettingsProvider;

    public AttachmentValidationService(ISiteSettingsProvider siteSettingsProvider)
    {
        this.siteSettingsProvider = siteSettingsProvider;
    }
    public async Task Validate(IEnumerable<IFormFile> uploadedAttachments, AttachmentOwnerEnum attachmentOwner)
    {
        ByteSize totalLimit = await GetTotalLimit(attachmentOwner);

        // An empty sequence sums to zero, so it always passes.
        var sumInBytes = uploadedAttachments.Sum(x => x.Length);

        if (sumInBytes > totalLimit.Bytes)
        {
            // The limit shown to the client is rounded to a whole number.
            throw new ValidationErrorException(new ValidationError
            {
                ClientMessage = new TranslatedClientMessage("MaximumSumOfAttachmentSizesFromLocalDriveExceededError", new Dictionary<string, string>
                {
                    { "totalSizeLimitInMegabytes", ((int)Math.Round(totalLimit.MegaBytes)).ToString() }
                })
            });
        }          
    }

    public async Task<IEnumerable<FormFileContract>> TakeWhileMaximumSizeNotExceeded(IEnumerable<FormFileContract> uploadedAttachments, AttachmentOwnerEnum attachmentOwner)
    {
        ByteSize totalLimit = await GetTotalLimit(attachmentOwner);

        var sumInBytes = 0L;

        // The check is lazy and stops at the first file that does not fit, even if smaller files
        // come after it. For example, with a 10 MiB limit and files of 4, 5 and 3 MiB, the first
        // two are kept (9 MiB) and the third is dropped, because it would make 12 MiB.
        return uploadedAttachments.TakeWhile((att, index) =>
        {
            // The running total is captured by the lambda, and the returned sequence is deferred.
            // Each new enumeration starts again at index 0, so the total is reset here to avoid
            // carrying it over from an earlier pass.
            if (index == 0)
            {
                sumInBytes = 0;
            }
            // A file that brings the total exactly to the limit is still kept.
            if (sumInBytes + att.Data.Length > totalLimit.Bytes)
            {
                return false;
            }
            sumInBytes += att.Data.Length;
            return true;
        });
    }

    public async Task<ByteSize> GetTotalLimit(AttachmentOwnerEnum attachmentOwner)
    {
        var setting = await siteSettingsProvider.GetValueAsync<MaximumAttachmentSizeFromLocalDriveSetting>(v => v.MaximumAttachmentSizeFromLocalDriveDatabaseSetting);

        return attachmentOwner switch
        {
            AttachmentOwnerEnum.Message => ByteSize.FromMebiBytes(setting.MessageTotalLimitInMegabytes),
            AttachmentOwnerEnum.LandmarkObjectTask => ByteSize.FromMebiBytes(setting.LandmarkObjectTaskTotalLimitInMegabytes),
            _ => ByteSize.FromMebiBytes(DefaultTotalLimitInMegabytes)
        };
    }
}
