/*
 * Wraps a loaded Message entity with flattened values a query adds: receiver, sender and creator
 * role and department station ids and texts, type names, attachment and favourite flags, mission
 * details, related messages and a dispatch number.
 */
using System.Collections.Generic;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;

namespace DomainServices.Dto.Messages.Querying
{

    public class MessageDto
    {
        public Message Entity { get; set; }

        /// <summary>
        /// Defaults to true unless the query sets it.
        /// </summary>
        public bool ShouldBeSent { get; set; } = true;

        public Guid? ReceiverRoleId { get; set; }

        public Guid? ReceiverDepartmentStationId { get; set; }

        public Guid? SenderRoleId { get; set; }

        public Guid? SenderDepartmentStationId { get; set; }

        public Guid? CreatorRoleId { get; set; }

        public Guid? CreatorDepartmentStationId { get; set; }

        public string? ReceiverText { get; set; }

        public string? SenderText { get; set; }

        public string? MessageTypeName { get; set; }

        public string? MessageSubTypeName { get; set; }

        public bool HasAttachments { get; set; }

        public bool IsFavourite { get; set; }

        public Guid? MissionId { get; set; }

        public int? MissionYearId { get; set; }

        public DateTime? MissionStartDate { get; set; }

        public bool IsParentMission { get; set; }

        /// <summary>
        /// Starts as an empty list, so a result with no related messages still enumerates safely.
        /// </summary>
        public List<RelatedMessageContract> RelatedMessages { get; set; } = new List<RelatedMessageContract>();

        public bool HasChildMessages { get; set; }

        public string? DispatchNumber { get; set; }
    }
}
