/*
 * Paged, sorted query for material request orders, filtered by subscription state (Pending by
 * default) plus material and priority id lists that start empty.
 */
using Contracts.Material;
using Enums;
using Enums.PagedSort;
using System;
using System.Collections.Generic;

namespace Contracts.LogisticModule.SortContracts
{
    public class PagedOrderSortContract : PagedSortContract<MaterialRequestOrderOptions>
    {
        public LogisticsHubOrderSubscription State { get; set; } = LogisticsHubOrderSubscription.Pending;
        public List<Guid> MaterialIds { get; set; } = new();
        public List<Guid> PriorityIds { get; set; } = new();
    }
}
