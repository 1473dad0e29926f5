/*
 * Snapshots a message's status and view status, together with the user and the role the row is
 * tied to. Each snapshot is built from a message, a user and a role.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageHistory")]
    public class MessageHistory : SitedEntity, IEntity
    {
        public MessageStatusEnum Status { get; set; }
        public MessageViewStatusEnum ViewStatus { get; set; }

        [JsonIgnore]
        public Guid? RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }

        [JsonIgnore]
        public Guid? UserId { get; set; }

        [JsonIgnore]
        public User User { get; set; }

        [JsonIgnore]
        public Guid? MessageId { get; set; }

        [JsonIgnore]
        public Message Message { get; set; }

        /// <summary>
        /// Leaves every property at its default; only the other constructor checks its arguments.
        /// </summary>
        public MessageHistory()
        {
        }
        /// <summary>
        /// Checks user, role and message in that order, so when several are null the
        /// ArgumentNullException names user. Status is copied from the message as is, while
        /// ViewStatus is passed through GetViewedByReceiverOrNone instead of being copied directly.
        /// </summary>
        public MessageHistory(Message message, User user, Role role)
        {
            User = user ?? throw new ArgumentNullException(nameof(user));
            Role = role ?? throw new ArgumentNullException(nameof(role));
            Message = message ?? throw new ArgumentNullException(nameof(message));

            Status = message.Status;
            ViewStatus = message.ViewStatus.GetViewedByReceiverOrNone();
        }

    }
}
