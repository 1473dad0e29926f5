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
    /// Sender of P-message.
    /// </summary>
    /// <remarks>
    /// Only one RoleId, MissionResourceId or OrganogramAreaId should be filled in (not null).
    /// If they are all null, sender can be specific person even outside the system, identified by Text.
    /// </remarks>
    [Table("PlannedMessageSender")]
    public class PlannedMessageSender : SitedEntity, IMessageSenderEntity
    {
        /// <summary>
        /// The text label is required. When no id is set it alone identifies the sender.
        /// </summary>
        [Required]
        public string Text { get; set; }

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

        /// <summary>
        /// This id takes no part in GetMessageSenderKind.
        /// </summary>
        [JsonIgnore]
        public Guid? DepartmentStationId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }

        [JsonIgnore]
        public Guid? MissionId { get; set; }

        /// <summary>
        /// Select correct message sender kind based on related identifier which is not null.
        /// If all identifiers are null, return <see cref="MessageSenderKindEnum.Text"/>.
        /// </summary>
        /// <returns> Message sender kind. </returns>
        public MessageSenderKindEnum GetMessageSenderKind()
        {
            // Only RoleId, MissionResourceId and OrganogramAreaId are checked here, in that order.
            // A sender with only DepartmentStationId or MissionId set is still reported as Person.
            var checks = new List<(MessageSenderKindEnum Kind, bool IsKind)>
        {
            (MessageSenderKindEnum.Role, RoleId.HasValue),
            (MessageSenderKindEnum.MissionResource, MissionResourceId.HasValue),
            (MessageSenderKindEnum.OrganogramArea, OrganogramAreaId.HasValue),
            (MessageSenderKindEnum.Text, true)
        };

            return checks.Where(x => x.IsKind).Select(x => x.Kind).First();
        }
    }
}
