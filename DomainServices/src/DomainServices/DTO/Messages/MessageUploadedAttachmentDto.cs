using System;

namespace DomainServices.Dto.Messages
{
    /// <summary>
    /// Attachment that is created from a file that an user has uploaded -
    /// so the file is not already located in the document archive.
    /// </summary>
    public class MessageUploadedAttachmentDto
    {
        public string Name { get; set; }

        public string MimeType { get; set; }

        public System.IO.MemoryStream FileStream { get; set; }

        /// <summary>
        /// The setter is internal, so only this assembly can set the mission.
        /// </summary>
        public Guid? MissionId { get; internal set; }
    }
}
