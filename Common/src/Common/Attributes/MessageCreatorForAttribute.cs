using System;
using Common.Enums.EntityEnums;

namespace Common.Attributes
{
    /// <summary>
    /// Names the message category a message creator creates messages for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class MessageCreatorForAttribute : Attribute
    {
        public MessageCategoryEnum MessageCategory { get; }

        public MessageCreatorForAttribute(MessageCategoryEnum messageCategory)
        {
            MessageCategory = messageCategory;
        }
    }
}
