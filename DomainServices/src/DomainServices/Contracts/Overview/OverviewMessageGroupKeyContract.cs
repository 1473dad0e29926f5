/*
 * Identifies a message group by its key, an optional parent message id and a category. The derived
 * type adds a DateCreated value.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Overview
{
    public class OverviewMessageGroupKeyContract
    {
        public Guid MessageGroupKey { get; set; }
        public Guid? ParentMessageId { get; set; }
        public MessageCategoryEnum Category { get; set; }
    }

    public class OverviewMessageGroupKeyWithDateCreatedContract : OverviewMessageGroupKeyContract
    {
        public DateTime DateCreated { get; set; }
    }
}
