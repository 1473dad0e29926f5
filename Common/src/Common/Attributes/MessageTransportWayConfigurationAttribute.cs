/*
 * Field-only attribute whose IsSentAsynchronously flag defaults to false and is set through a
 * named argument.
 */
namespace Common.Attributes
{
    using Common.Enums;
    using System;

    [AttributeUsage(AttributeTargets.Field)]
    public class MessageTransportWayConfigurationAttribute : Attribute
    {
        public bool IsSentAsynchronously { get; set; }

        public MessageTransportWayConfigurationAttribute()
        {
        }
    }
}
