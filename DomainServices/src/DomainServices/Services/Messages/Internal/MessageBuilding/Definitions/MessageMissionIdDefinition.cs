/*
 * Message building part that copies the mission id from a message DTO onto a Message, and the
 * related mission id only when it differs from the mission id.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using Dto.Messages;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageMissionIdDefinition : IMessageBuildingPartDefinition
{
    private readonly MessageDto message;

    public MessageMissionIdDefinition(MessageDto message)
    {
        this.message = message;
    }

    public void Apply(Message message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        message.MissionId = this.message.MissionId;

        // Here message is the entity and this.message the stored DTO. When both ids are equal, the
        // entity's RelatedMissionId keeps whatever value it already had.
        if (this.message.MissionId != this.message.RelatedMissionId)
        {
            message.RelatedMissionId = this.message.RelatedMissionId;
        }
    }
}
