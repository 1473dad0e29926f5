/*
 * Carries a message about an archived video file. It holds the sender's role, name and department,
 * an optional map position and address, the text, an optional mission and an optional receiver
 * list.
 */
using System;
using System.Collections.Generic;

namespace Contracts.Messages
{
    public class SendVideoDokumentationMessageContract
    {
        public Guid SenderRoleId { get; set; }
        public Guid? DepartmentId { get; set; }
        public string SenderName { get; set; }

        public double? MapLongitude { get; set; }
        public double? MapLatitude { get; set; }
        public string MapAddress { get; set; }

        public Guid DocumentArchiveFileId { get; set; }
        public string FileName { get; set; }

        public string Text { get; set; }

        public Guid? MissionId { get; set; }

        public List<DomainServices.Contracts.Messages.AddMessageReceiverContract>? MessageReceivers { get; set; }
    }
}
