/*
 * Describes one file attached to a message: its name, kind, raw bytes and size, linked to the
 * message by MessageId.
 */
using MiviZo.RestApi.Contracts.Base;
using MiviZo.RestApi.Contracts.Validators;
using System;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Message
{
    public class MessageAttachmentRestApiContract : BaseRestApiContract
    {
        [Required]
        public string Name { get; set; }
        [EnumValidator, Required]
        public RestApiMessageAttachmentTypeEnum AttachmentType { get; set; }
        /// <summary>
        /// Required rejects only a null array; an empty byte array passes.
        /// </summary>
        [Required]
        public byte[] Content { get; set; }
        public Guid MessageId { get; set; }
        public long SizeBytes { get; set; }
    }
}
