/*
 * Paged, sorted material request query for one mission, with lists of states, priority ids and
 * material ids that all start empty.
 */
using Contracts.Material;
using Enums.EntityEnums;
using Enums.PagedSort;
using global::Enums;
using System;
using System.Collections.Generic;

namespace Contracts.LogisticModule.SortContracts
{
    public class PagedRequestSortContract : PagedSortContract<MaterialRequestOrderOptions>
    {
        public Guid MissionId { get; set; }
        public List<MaterialRequestState> States { get; set; } = new();
        public List<Guid> PriorityIds { get; set; } = new();
        public List<Guid> MaterialIds { get; set; } = new();   
    }
}
