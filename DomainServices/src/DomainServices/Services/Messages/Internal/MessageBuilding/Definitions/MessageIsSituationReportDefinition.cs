/*
 * Message building part that writes the situation-report flag given at construction onto a
 * Message. The value always overwrites the current one, so false resets an earlier true, and a
 * null message throws.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

public class MessageIsSituationReportDefinition : IMessageBuildingPartDefinition
{
    public bool IsSituationReport { get; }

    public MessageIsSituationReportDefinition(bool isSituationReport)
    {
        IsSituationReport = isSituationReport;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.IsSituationReport = IsSituationReport;
    }
}
