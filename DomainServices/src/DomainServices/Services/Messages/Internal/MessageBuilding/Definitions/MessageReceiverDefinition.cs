/*
 * Message building part that converts a receiver DTO into the Message's Receiver entity. Apply
 * matches the DTO's runtime type and hands it to one static helper per receiver kind. Each helper
 * builds a fresh MessageReceiver that carries only the ids that kind uses, plus the shared Text
 * and IsCC. Every helper replaces any receiver already on the message, except the free-text helper
 * when its text is blank.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using global::Common;

using Dto.Messages.Receivers;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageReceiverDefinition : IMessageBuildingPartDefinition
{
    public MessageReceiverDto MessageReceiverDto { get; }

    public MessageReceiverDefinition(MessageReceiverDto messageReceiverDto)
    {
        MessageReceiverDto = messageReceiverDto;
    }

    public void Apply(Message message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        // Matching is on the runtime type, in the listed order. A null DTO or a type not listed
        // here matches no case, so Apply returns without touching the message's Receiver.
        switch (MessageReceiverDto)
        {
            case RoleMessageReceiverDto roleMessageReceiverDto:
                ApplyRoleMessageReceiverDto(roleMessageReceiverDto, message);
                break;
            case OrganogramAreaMessageReceiverDto organogramAreaMessageReceiverDto:
                ApplyOrganogramAreaMessageReceiverDto(organogramAreaMessageReceiverDto, message);
                break;
            case MissionResourceMessageReceiverDto missionResourceMessageReceiverDto:
                ApplyMissionResourceMessageReceiverDto(missionResourceMessageReceiverDto, message);
                break;
            case TextMessageReceiverDto textMessageReceiverDto:
                ApplyTextMessageReceiverDto(textMessageReceiverDto, message);
                break;
            case DepartmentMessageReceiverDto departmentMessageReceiverDto:
                ApplyDepartmentMessageReceiverDto(departmentMessageReceiverDto, message);
                break;
            case MissionMessageReceiverDto missionMessageReceiverDto:
                ApplyMissionMessageReceiverDto(missionMessageReceiverDto, message);
                break;
        }
    }

    /// <summary>
    /// A role receiver carries the role and its department, with the department id stored as
    /// DepartmentStationId. Mission and area ids are not set here.
    /// </summary>
    private static void ApplyRoleMessageReceiverDto(RoleMessageReceiverDto roleMessageReceiverDto, Message message)
    {
        message.Receiver = new MessageReceiver
                           {
                               RoleId = roleMessageReceiverDto.RoleId,
                               DepartmentStationId = roleMessageReceiverDto.DepartmentId,
                               Text = roleMessageReceiverDto.Text,
                               IsCC = roleMessageReceiverDto.IsCC,
                           };
    }

    /// <summary>
    /// An organogram-area receiver fills in only the area id, plus Text and IsCC.
    /// </summary>
    private static void ApplyOrganogramAreaMessageReceiverDto(OrganogramAreaMessageReceiverDto organogramAreaMessageReceiverDto, Message message)
    {
        message.Receiver = new MessageReceiver
                           {
                               OrganogramAreaId = organogramAreaMessageReceiverDto.OrganogramAreaId,
                               Text = organogramAreaMessageReceiverDto.Text,
                               IsCC = organogramAreaMessageReceiverDto.IsCC,
                           };
    }

    /// <summary>
    /// A mission-resource receiver sets MissionResourceId, together with Text and IsCC.
    /// </summary>
    private static void ApplyMissionResourceMessageReceiverDto(MissionResourceMessageReceiverDto missionResourceMessageReceiverDto, Message message)
    {
        message.Receiver = new MessageReceiver
                           {
                               MissionResourceId = missionResourceMessageReceiverDto.MissionResourceId,
                               Text = missionResourceMessageReceiverDto.Text,
                               IsCC = missionResourceMessageReceiverDto.IsCC,
                           };
    }

    private static void ApplyTextMessageReceiverDto(TextMessageReceiverDto textMessageReceiverDto, Message message)
    {
        // Null, empty or whitespace text is ignored. The method returns early, and any Receiver
        // already on the message stays as it was.
        if (string.IsNullOrWhiteSpace(textMessageReceiverDto.Text))
        {
            return;
        }

        // EmailHelper.IsEmail classifies the text, so the receiver is flagged as an e-mail address
        // or as plain text. The text is stored unchanged either way.
        var isEmail = EmailHelper.IsEmail(textMessageReceiverDto.Text);
        message.Receiver = new MessageReceiver
                           {
                               Text = textMessageReceiverDto.Text,
                               IsEmail = isEmail,
                               IsCC = textMessageReceiverDto.IsCC,
                           };
    }

    /// <summary>
    /// The department id goes into DepartmentStationId. Unlike the role receiver, a department
    /// receiver also carries a MissionId.
    /// </summary>
    private static void ApplyDepartmentMessageReceiverDto(DepartmentMessageReceiverDto departmentMessageReceiverDto, Message message)
    {
        message.Receiver = new MessageReceiver
                           {
                               DepartmentStationId = departmentMessageReceiverDto.DepartmentId,
                               Text = departmentMessageReceiverDto.Text,
                               IsCC = departmentMessageReceiverDto.IsCC,
                               MissionId = departmentMessageReceiverDto.MissionId,
                           };
    }

    /// <summary>
    /// A mission receiver sets only MissionId, Text and IsCC.
    /// </summary>
    private static void ApplyMissionMessageReceiverDto(MissionMessageReceiverDto missionMessageReceiverDto, Message message)
    {
        message.Receiver = new MessageReceiver
                           {
                               MissionId = missionMessageReceiverDto.MissionId,
                               Text = missionMessageReceiverDto.Text,
                               IsCC = missionMessageReceiverDto.IsCC,
                           };
    }
}
