/*
 * Extends the message filter with the overview screen's options and implements ICacheKeyEntity.
 * RoleId and ActiveRoleIds each carry a CacheKey attribute naming a private method that turns the
 * value into a string. These methods normalize the value, so equivalent filters produce the same
 * string.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Localization;
using DomainServices.Services.Administration.MessageTypes;
using DomainServices.Services.ObjectManagement;
using DomainServices.Settings;
using Interfaces.CommonServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Overview
{
    public class OverviewFilterContract : MessagesFilterContract, ICacheKeyEntity
    {
        public long? CacheInvalidationKey { get; set; }

        [ICacheKeyEntity.CacheKey(false, nameof(GetRoleIdCacheKeyValue))]
        public Guid? RoleId { get; set; }

        /// <summary>
        /// RoleId counts only when FilterRoleType is Own; otherwise, or when RoleId is
        /// null, it adds an empty string, so filters that differ only by RoleId share a key.
        /// </summary>
        private string GetRoleIdCacheKeyValue() => FilterRoleType == FilterRoleTypeEnum.Own ? RoleId?.ToString() ?? "" : "";

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        [ICacheKeyEntity.CacheKey(false, nameof(GetActiveRoleIdsCacheKeyValue))]
        public List<Guid> ActiveRoleIds { get; set; } = new List<Guid>();

        /// <summary>
        /// Returns an empty string for a null or empty list. Otherwise it sorts before joining with
        /// commas, so [b, a] and [a, b] both give "a,b". Duplicates are kept, so [a, a] gives
        /// "a,a".
        /// </summary>
        private string GetActiveRoleIdsCacheKeyValue()
        {
            if (ActiveRoleIds == null || ActiveRoleIds.Count == 0) return "";
            var sortedIds = ActiveRoleIds.OrderBy(id => id).ToList();
            return string.Join(",", sortedIds);
        }

        public bool Incoming { get; set; }
        public bool Outgoing { get; set; }
        public bool Note { get; set; }
        public bool Planned { get; set; }
        public bool Open { get; set; }
        public bool Sent { get; set; }
        public bool InProgress { get; set; }
        public bool Completed { get; set; }
        public bool Favourite { get; set; }
        public bool Resource { get; set; }
        public bool Organogram { get; set; }
        public bool FilterByRole { get; set; }
        public bool PressRelease { get; set; }
        public bool SituationReport { get; set; }
        public bool NewsMessages { get; set; }
        public bool WithAttachments { get; set; }
        public bool IncludeAttachments { get; set; }
        public TimeFilterStatesEnum CompletedTimeRange { get; set; }
        public FilterRoleTypeEnum FilterRoleType { get; set; }
        /// <summary>
        /// MessageTypes, MessageCategories, SearchPhrase and MessageIds have no initializer and
        /// start null, unlike the two department lists below, which start empty.
        /// </summary>
        public IEnumerable<Guid> MessageTypes { get; set; }
        public IEnumerable<MessageCategoryEnum> MessageCategories { get; set; }
        public string SearchPhrase { get; set; }
        public List<Guid> MessageIds { get; set; }
        public List<string> FilterRoleDepartmentSender { get; set; } = new();

        public List<string> FilterRoleDepartmentReceiver { get; set; } = new();
        public bool isMultiMission { get; set; }
        public bool WithLink { get; set; }
        public DateTime? FilterStartDate { get; set; }
        public DateTime? FilterEndDate { get; set; }
    }
}
