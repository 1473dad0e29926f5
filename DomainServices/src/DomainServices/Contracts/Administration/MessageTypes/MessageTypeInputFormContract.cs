/*
 * Converts message type settings between the edit form and a MessageType entity. Receivers are
 * mapped through MessageTypeReceiverInputContract, which turns each one into a MessageTypeReceiver
 * holding only IsCc and RoleId. MessageTypeReceiverContract is a read view of a receiver that
 * looks up its role's name in a supplied role list. Newtonsoft attributes make the two visibility
 * flags default to true when the JSON omits them.
 */
using System.ComponentModel;
using Common.Attributes;
using Common.Enums.EntityEnums;
using Common.Resources;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using Newtonsoft.Json;

namespace DomainServices.Contracts.Administration.MessageTypes
{
    public class MessageTypeInputFormContract : IFormInputContract, IConvertableToEntity<MessageType>, IFillableFromEntity<MessageType>
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public DateTime? DeleteDate { get; set; }

        public MessagePriorityEnum Priority { get; set; }

        public MessageDirectionEnum? Direction { get; set; }
        public MessageTransportWayEnum? TransportWay { get; set; }

        public MessageStatusEnum? Status { get; set; }

        public MessageAccuracyEnum? Accuracy { get; set; }

        public BasicColorEnum Color { get; set; }

        public bool DefaultForDiary { get; set; }

        public IList<MessageTypeReceiverInputContract> Receiver { get; set; }

        public string ExternalId { get; set; }

        public bool IsNote { get; set; }

        /// <summary>
        /// With Populate, Json.NET sets this to its DefaultValue, true, when the JSON leaves the
        /// property out, instead of the bool default of false; VisibleInNormalMode below works the
        /// same way.
        /// </summary>
        [DefaultValue(true)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public bool VisibleInDiaryMode { get; set; }

        [DefaultValue(true)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public bool VisibleInNormalMode { get; set; }

        public Guid? DefaultSenderRoleId { get; set; }
        
        public bool SendToELs { get; set; }

        public MessageTypeInputFormContract()
        {

        }

        public MessageTypeInputFormContract(MessageType messageType)
        {
            FillFromEntity(messageType);
        }

        public MessageType GetEntity(MessageType entity = null)
        {
            // Id is never copied, so an existing entity keeps its own key while every other
            // setting is overwritten.
            entity ??= new MessageType();

            entity.Name = Name;
            entity.DeleteDate = DeleteDate;
            entity.Priority = Priority;
            entity.Direction = Direction;
            entity.TransportWay = TransportWay;
            entity.Status = Status;
            entity.Accuracy = Accuracy;
            entity.Color = Color;
            entity.IsDefaultForDiary = DefaultForDiary;
            // Receivers are replaced wholesale, and a null Receiver list clears them to an empty
            // list. RoleName is dropped, since MessageTypeReceiver gets only IsCc and RoleId.
            entity.Receivers = Receiver != null
                ? Receiver.Select(p => p.GetMessageTypeReceiver()).ToList()
                : [];
            entity.ExternalId = ExternalId;
            entity.IsNote = IsNote;
            entity.VisibleInDiaryMode = VisibleInDiaryMode;
            entity.VisibleInNormalMode = VisibleInNormalMode;
            entity.DefaultSenderRoleId = DefaultSenderRoleId;
            entity.SendToEls = SendToELs;

            return entity;
        }

        public void FillFromEntity(MessageType entity)
        {
            Id = entity.Id;
            DeleteDate = entity.DeleteDate;
            Name = entity.Name;
            Priority = entity.Priority;
            Direction = entity.Direction;
            TransportWay = entity.TransportWay;
            Status = entity.Status;
            Accuracy = entity.Accuracy;
            Color = entity.Color;
            DefaultForDiary = entity.IsDefaultForDiary;
            // A null Receivers collection leaves Receiver null rather than empty.
            Receiver = entity.Receivers?.Select(x => new MessageTypeReceiverInputContract
            {
                IsCc = x.IsCc,
                RoleId = x.RoleId,
                RoleName = x.Role?.Name
            }).ToList();
            ExternalId = entity.ExternalId;
            IsNote = entity.IsNote;
            VisibleInDiaryMode = entity.VisibleInDiaryMode;
            VisibleInNormalMode = entity.VisibleInNormalMode;
            DefaultSenderRoleId = entity.DefaultSenderRoleId;
            SendToELs = entity.SendToEls;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            // ExternalId is passed to UniqueValueContract alongside the Name list.
            return new UniqueValueContract(Id ?? default(Guid), ExternalId, [Name]);
        }
    }

    public class MessageTypeReceiverContract
    {
        public bool IsCc { get; set; }
        public BaseEntityContract Role { get; set; }

        public MessageTypeReceiverContract() { }
        /// <summary>
        /// The roles list must contain the receiver's RoleId, because First throws
        /// InvalidOperationException when nothing matches. The matched role's id and name are
        /// copied into a BaseEntityContract.
        /// </summary>
        public MessageTypeReceiverContract(MessageTypeReceiver messageTypeReceiver, List<Role> roles)
        {
            var role = roles.First(p => p.Id == messageTypeReceiver.RoleId);

            IsCc = messageTypeReceiver.IsCc;
            Role = new BaseEntityContract
            {
                Id = role.Id,
                Name = role.Name
            };
        }
    }

    public class MessageTypeReceiverInputContract
    {
        public bool IsCc { get; set; }
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }
        /// <summary>
        /// Creates a new receiver with no link to a message type; RoleName is not carried over.
        /// </summary>
        public MessageTypeReceiver GetMessageTypeReceiver()
        {
            return new MessageTypeReceiver
            {
                IsCc = IsCc,
                RoleId = RoleId
            };
        }
    }
}
