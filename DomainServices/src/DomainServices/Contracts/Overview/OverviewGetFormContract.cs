/*
 * Lists the message types and message categories the overview form can show; either list may be
 * null.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Overview
{
    public class OverviewGetFormContract
    {
        public IEnumerable<MessageTypeOverviewContract>? MessageTypes { get; set; }
        public IEnumerable<OverviewEnumContract<MessageCategoryEnum>>? MessageCategories { get; set; }
    }
}
