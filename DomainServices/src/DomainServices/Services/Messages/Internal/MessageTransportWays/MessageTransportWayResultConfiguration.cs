/*
 * Builds a transport-way result by reading MessageTransportWayConfigurationAttribute off the enum
 * member through reflection; the asynchronous flag is true only when that attribute exists and
 * sets IsSentAsynchronously.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;

namespace DomainServices.Services.Messages.Internal.MessageTransportWays;

public static class MessageTransportWayResultConfiguration
{
    public static MessageTransportWayResultDto Get(MessageTransportWayEnum value)
    {
        Type enumType = typeof(MessageTransportWayEnum);
        // Filtering by DeclaringType keeps only the enum's own field for this value name.
        System.Reflection.MemberInfo member = enumType.GetMember(value.ToString()).FirstOrDefault(m => m.DeclaringType == enumType);
        object attribute = member.GetCustomAttributes(typeof(MessageTransportWayConfigurationAttribute), false).FirstOrDefault();

        return new MessageTransportWayResultDto
        {
            MessageTransportWay = value,
            IsSentAsynchronously = attribute is MessageTransportWayConfigurationAttribute { IsSentAsynchronously: true }
        };
    }
}
