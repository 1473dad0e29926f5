using Enums.PagedSort;
using Enums;
using System;
using System.Collections.Generic;

namespace Contracts.LogisticModule
{
    public partial class PagedContract<T, TSortEnum>
    where TSortEnum : struct, Enum
    {
        /// <summary>
        /// Copies the sort settings from the query; the items and total count are set by the caller.
        /// </summary>
        public PagedContract(Contracts.Material.PagedSortContract<TSortEnum> contract)
        {
            OrderDirection = contract.OrderDirection;
            OrderBy = contract.OrderBy;
        }

        /// <summary>
        /// Copies the sort settings from the query, then adds the total count and the items
        /// of the current page.
        /// </summary>
        public PagedContract(Contracts.Material.PagedSortContract<TSortEnum> contract, int totalCount, List<T> items) : this(contract)
        {
            TotalCount = totalCount;
            Items = items;
        }
        public int TotalCount { get; set; }
        /// <summary>
        /// Set by the constructor; it is not initialised otherwise.
        /// </summary>
        public List<T> Items { get; set; } = null!;
        public PagedOrderDirection OrderDirection { get; init; }
        public TSortEnum OrderBy { get; init; }
        public string? FilterType { get; set; }
        public List<string>? FilterCategories { get; set; }
    }
}
