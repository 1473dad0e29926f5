/*
 * Filter for loading a mission's messages page by page through the inherited infinite-loader
 * pagination, with optional text, id, sender, receiver, date range, type and mission filters.
 */
using System;
using System.Collections.Generic;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Messages
{
    public class MissionMessagesFilterContract : InfiniteLoaderPaginationContract
    {
        public Guid RoleId { get; set; }

        public Guid MissionId { get; set; }

        public string SearchText { get; set; }

        public List<Guid> MessageIds { get; set; }

        public bool IsMultiMission { get; set; }

        /// <summary>
        /// Sender and receiver filter lists start empty instead of null, while the Guid lists below
        /// have no initializer and can be null.
        /// </summary>
        public List<string> FilterRoleDepartmentSender { get; set; } = new List<string>();

        public List<string> FilterRoleDepartmentReceiver { get; set; } = new List<string>();

        public DateTime? FilterDateStartDate { get; set; }

        public DateTime? FilterDateEndDate { get; set; }

        public List<Guid> FilterTypes { get; set; }

        public List<Guid?> FilterMissions { get; set; }
    }
}
