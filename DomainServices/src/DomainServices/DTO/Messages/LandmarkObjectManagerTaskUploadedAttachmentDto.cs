/*
 * Carries an uploaded file's name, MIME type and in-memory content together with the id and name
 * of the creating user.
 */
namespace DomainServices.Dto.Messages
{
    public class LandmarkObjectManagerTaskUploadedAttachmentDto
    {
        public string Name { get; set; }

        public string MimeType { get; set; }

        public System.IO.MemoryStream FileStream { get; set; }

        public Guid CreatedByUserId { get; set; }

        public string CreatedByUserName { get; set; }
    }
}
