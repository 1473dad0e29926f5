/*
 * Building part that sets Message.CreatorDepartmentStationId from a nullable Guid given at
 * construction. Because null is assigned as it is, adding this part after another part that set
 * the field overwrites that value with null.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageCreatorDepartmentStationIdDefinition : IMessageBuildingPartDefinition
{
    public Guid? CreatorDepartmentStationId { get; }
    
    public MessageCreatorDepartmentStationIdDefinition(Guid? creatorDepartmentStationId)
    {
        CreatorDepartmentStationId = creatorDepartmentStationId;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.CreatorDepartmentStationId = CreatorDepartmentStationId;
    }
}
