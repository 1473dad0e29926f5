/*
 * Shared base for receiver creation strategies. Each subclass names the receiver kind it handles
 * through ReceiverType and builds receivers in CreateMessageReceivers. DoesMatch decides whether a
 * creation request belongs to that kind by asking the type-matching subservice to classify it.
 */
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using System.Diagnostics.CodeAnalysis;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Creation
{
    internal abstract class BaseMessageReceiverCreationStrategy : IMessageReceiverCreationStrategy
    {
        public abstract Task<IEnumerable<MessageReceiverDto>> CreateMessageReceivers(CreateMessageReceiversDto createReceiversDto);

        public bool DoesMatch(CreateMessageReceiversDto createReceiverDto)
        {
            ArgumentNullException.ThrowIfNull(createReceiverDto, nameof(createReceiverDto));
            // Copies the identifying fields of the request into a matching DTO. IsCC is not
            // copied, so it never affects which kind is chosen.
            MessageReceiverKindEnum matchingType = this.messageReceiverTypeMatchingSubservice.GetMatchingReceiverType(
                new MessageReceiverTypeMatchingDto
                {
                    DepartmentId = createReceiverDto.DepartmentId,
                    MissionResourceId = createReceiverDto.MissionResourceId,
                    OrganogramAreaId = createReceiverDto.OrganogramAreaId,
                    ReceiverGroupId = createReceiverDto.ReceiverGroupId,
                    MissionId = createReceiverDto.MissionId,
                    RoleId = createReceiverDto.RoleId,
                    Text = createReceiverDto.Text,
                    IsExternalRole = createReceiverDto.IsExternalRole,
                    SenderDepartmentId = createReceiverDto.SenderDepartmentId
                });

            // ReceiverType is read through the subclass override, so the same check serves every
            // strategy.
            return matchingType == this.ReceiverType;
        }

        protected BaseMessageReceiverCreationStrategy(IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice)
        {
            this.messageReceiverTypeMatchingSubservice = messageReceiverTypeMatchingSubservice;
        }

        /// <summary>
        /// Each subclass fixes this to one kind, and DoesMatch compares the classifier's answer
        /// against it.
        /// </summary>
        public abstract MessageReceiverKindEnum ReceiverType { get; }
        private readonly IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice;
    }
}
