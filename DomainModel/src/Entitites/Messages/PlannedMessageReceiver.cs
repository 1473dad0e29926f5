using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.General;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
// (USINGS_END)


namespace DomainModel.Entitites.Messages
{
    /// <summary>
    /// One of recipients of P-message.
    /// </summary>
    /// <remarks>
    /// Only one RoleId, DepartmentStationId, MissionId, MissionResourceId or OrganogramAreaId should be filled in (not null).
    /// If they are all null, recipient can be specific person even outside the system, identified by Text.
    /// </remarks>
    [Table("PlannedMessageReceiver")]
    public class PlannedMessageReceiver : SitedEntity, IMessageReceiverEntity
    {
        /// <summary>
        /// Used as the receiver's name or address when no id is set; in that case the receiver kind
        /// is Person.
        /// </summary>
        [Required]
        public string Text { get; set; }
        public bool IsEmail { get; set; }
        public bool IsCC { get; set; }

        [JsonIgnore]
        public Guid? RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }

        [JsonIgnore]
        public Guid? MissionResourceId { get; set; }

        [JsonIgnore]
        public MissionResource MissionResource { get; set; }

        [JsonIgnore]
        public Guid? OrganogramAreaId { get; set; }

        [JsonIgnore]
        public OrganogramArea OrganogramArea { get; set; }

        [JsonIgnore]
        public Guid? DepartmentStationId { get; set; }

        /// <summary>
        /// MissionId is checked ahead of MissionResourceId and OrganogramAreaId when the receiver
        /// kind is worked out.
        /// </summary>
        [JsonIgnore]
        public Guid? MissionId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }

        [JsonIgnore]
        public Guid PlannedMessageId { get; set; }

        [JsonIgnore]
        public PlannedMessage PlannedMessage { get; set; }

        /// <summary>
        /// Select correct message receiver kind based on related identifier which is not null.
        /// If all identifiers are null, return <see cref="MessageReceiverKindEnum.Text"/>.
        /// </summary>
        /// <returns> Message receiver kind. </returns>
        public MessageReceiverKindEnum GetMessageReceiverKind()
        {
            // The order of this list decides the result when more than one id is set, because the
            // first matching entry wins. For example, with both RoleId and MissionId set the
            // result is Role. Person is the last entry and is always true, so First never throws.
            var checks = new List<(MessageReceiverKindEnum Kind, bool IsKind)>
            {
                (MessageReceiverKindEnum.Role, RoleId.HasValue),
                (MessageReceiverKindEnum.Department, DepartmentStationId.HasValue),
                (MessageReceiverKindEnum.Mission, MissionId.HasValue),
                (MessageReceiverKindEnum.MissionResource, MissionResourceId.HasValue),
                (MessageReceiverKindEnum.OrganogramArea, OrganogramAreaId.HasValue),
                (MessageReceiverKindEnum.Text, true)
            };

            return checks.Where(x => x.IsKind).Select(x => x.Kind).First();
        }
    }
}
