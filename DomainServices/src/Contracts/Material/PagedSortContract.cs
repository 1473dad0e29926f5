/*
 * Paging, search and sort options for a list query, where the sort key is a member of the given
 * enum type.
 */
using System;
using System.Collections.Generic;
using Enums;

namespace Contracts.Material
{
    public class PagedSortContract<TSortEnum> where TSortEnum : struct, Enum
    {
        /// <summary>
        /// If nothing is set, a query asks for Take 50 and Skip 0, in ascending order, with empty
        /// search text.
        /// </summary>
        public int Take { get; set; } = 50;
        public int Skip { get; set; } = 0;
        public string? SearchText { get; set; } = string.Empty;
        public PagedOrderDirection OrderDirection { get; set; } = PagedOrderDirection.Ascending;
        public TSortEnum OrderBy { get; set; }
        public Dictionary<string,bool> AlarmKeyword { get; set; }
    }
}
