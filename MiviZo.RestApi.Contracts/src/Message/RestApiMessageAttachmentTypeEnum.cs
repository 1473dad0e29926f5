/*
 * Lists attachment kinds counted up from Unknown at 1, so Text is 2 and File is 7.
 */
namespace MiviZo.RestApi.Contracts.Message
{
    public enum RestApiMessageAttachmentTypeEnum
    {
        Unknown = 1,
        Text,
        Video,
        Image,
        PDF,
        Audio,
        File
    }
}
