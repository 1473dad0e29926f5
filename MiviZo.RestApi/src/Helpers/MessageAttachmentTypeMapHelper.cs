/*
 * Maps between attachment MIME type strings and the REST attachment-type enum in both directions.
 * The mapping loses detail: any image type maps to Image, but Image maps back only to image/png.
 */
using MiviZo.RestApi.Contracts.Message;

namespace MiviZo.RestApi.Helpers
{
    public static class MessageAttachmentTypeMapHelper
    {
        public static RestApiMessageAttachmentTypeEnum GetMessageAttachmentType(string mimeType)
        {
            // Checks run in order on the lowercased string, and the first substring hit wins. For
            // example, image/svg+xml gives Image and application/pdf gives PDF, while an unmatched
            // value such as application/zip becomes File. A null mimeType throws on ToLower.
            if (mimeType.ToLower().Contains("image"))
            {
                return RestApiMessageAttachmentTypeEnum.Image;
            }
            else
            if (mimeType.ToLower().Contains("text"))
            {
                return RestApiMessageAttachmentTypeEnum.Text;
            }
            else
            if (mimeType.ToLower().Contains("pdf"))
            {
                return RestApiMessageAttachmentTypeEnum.PDF;
            }
            else
            if (mimeType.ToLower().Contains("video"))
            {
                return RestApiMessageAttachmentTypeEnum.Video;
            }
            else
            if (mimeType.ToLower().Contains("audio"))
            {
                return RestApiMessageAttachmentTypeEnum.Audio;
            }
            return RestApiMessageAttachmentTypeEnum.File;
        }

        public static string GetMimeType(RestApiMessageAttachmentTypeEnum restApiMessageAttachmentType)
        {
            // File and any other value fall to application/octet-stream.
            return restApiMessageAttachmentType switch
            {
                RestApiMessageAttachmentTypeEnum.Text => "text/plain",
                RestApiMessageAttachmentTypeEnum.Image => "image/png",
                RestApiMessageAttachmentTypeEnum.PDF => "application/pdf",
                RestApiMessageAttachmentTypeEnum.Video => "video/mp4",
                RestApiMessageAttachmentTypeEnum.Audio => "audio/mpeg",
                _ => "application/octet-stream",
            };
        }
    }
}
