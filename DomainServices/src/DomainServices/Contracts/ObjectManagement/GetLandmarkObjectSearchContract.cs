/*
 * Defines two search request shapes for landmark objects. Each has a sort column, a sort
 * direction, free search text and a nested filter object that the constructor creates. They differ
 * in how the sort column is given and in which filter lists they carry.
 */
using Common.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace DomainServices.Contracts.ObjectManagement
{
    public class GetLandmarkObjectSearchContract
    {
        /// <summary>
        /// Here the sort column is an enum value, while GetLandmarkSearchContract takes it as a
        /// free string.
        /// </summary>
        public LandmarkObjectFilterSortColumn? SortColumn { get; set; }

        public ListSortDirection? SortDirection { get; set; }

        public string? SearchText { get; set; }

        public GetLandmarkSearchFilter Filters { get; set; }

        /// <summary>
        /// Creates an empty filter so a new contract never starts with Filters null; each list
        /// inside stays null until it is set.
        /// </summary>
        public GetLandmarkObjectSearchContract()
        {
            Filters = new GetLandmarkSearchFilter();
        }

        public class GetLandmarkSearchFilter
        {
            public IEnumerable<string>? PostCodes { get; set; }
            public IEnumerable<string>? Cities { get; set; }
            public IEnumerable<string>? ObjectIds { get; set; }
            public IEnumerable<string>? Abbreviations { get; set; }
            public IEnumerable<string>? Addresses { get; set; }
            public IEnumerable<string>? Names { get; set; }
            /// <summary>
            /// Types, equipment and categories are filtered by Guid ids, while the other lists hold
            /// strings.
            /// </summary>
            public IEnumerable<Guid>? LandmarkObjectTypes { get; set; }
            public IEnumerable<Guid>? Equipment { get; set; }
            public IEnumerable<Guid>? Categories { get; set; }
        }
    }

    public class GetLandmarkSearchContract
    {
        public string? SortColumn { get; set; }

        public ListSortDirection? SortDirection { get; set; }

        public string? SearchText { get; set; }

        public GetLandmarkSearchFilter Filters { get; set; }

        public GetLandmarkSearchContract()
        {
            Filters = new GetLandmarkSearchFilter();
        }

        /// <summary>
        /// This is a separate type from the nested filter of GetLandmarkObjectSearchContract,
        /// despite having the same name. It adds Streets and has no Equipment or Categories.
        /// </summary>
        public class GetLandmarkSearchFilter
        {
            public IEnumerable<string>? PostCodes { get; set; }
            public IEnumerable<string>? Cities { get; set; }
            public IEnumerable<string>? Streets { get; set; }
            public IEnumerable<string>? ObjectIds { get; set; }
            public IEnumerable<string>? Abbreviations { get; set; }
            public IEnumerable<string>? Addresses { get; set; }
            public IEnumerable<string>? Names { get; set; }
            public IEnumerable<Guid>? LandmarkObjectTypes { get; set; }
        }
    }
}
