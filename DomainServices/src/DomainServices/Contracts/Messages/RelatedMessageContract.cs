/*
 * Summary of a linked message with text, numbers, type and subtype names, and category wrapped in
 * EnumContract; OverviewMessageContract keeps a list of these.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Messages
{
    public class RelatedMessageContract
    {
        public Guid MessageId { get; set; }
        public string Text { get; set; }
        public string LocalNumber { get; set; }
        public string GlobalNumber { get; set; }
        public string MessageTypeName { get; set; }
        public string MessageSubTypeName { get; set; }
        public EnumContract<MessageCategoryEnum> Category { get; set; }
    }
}
