using System;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Enums;

namespace DomainServices.Contracts.Map.Symbol
{
    /// <summary>
    /// Symbol offered for placement, possibly bound to a resource, damage or organogram area.
    /// </summary>
    public class SelectableSymbolContract
    {
        public Guid? Id { get; set; }

        public string SymbolName { get; set; }

        public string TranslatedSelectableSymbolCategoryName { get; set; }

        public SelectableSymbolCategoryEnum SelectableSymbolCategoryEnum { get; set; }

        public byte[] Image { get; set; }

        public PredefinedSymbolEnum? PredefinedSymbolCodeEnum { get; set; }

        public bool IsLabelAllowed { get; set; }

        public SymbolRendererEnum SymbolRendererEnum { get; set; }

        public ResourceServicesEnum? ResourceServicesEnum { get; set; }

        public bool ShowMarker { get; set; }

        public Guid? PreconfiguredResourceId { get; set; }
        
        public bool IsPreconfiguredResourceUsedInOtherMission { get; set; }
        
        public Guid? MissionResourceId { get; set; }

        public bool IsGroupingResource { get; set; }=false;
        
        public Guid? DamageId { get; set; }
        
        public Guid? OrganogramAreaId { get; set; }
        
        /// <summary>
        /// First non-null id in this order: preconfigured resource, mission resource, damage,
        /// organogram area, then the symbol's own id. For example, with both DamageId and Id set,
        /// DamageId wins.
        /// </summary>
        public Guid? ObjectId => PreconfiguredResourceId ?? MissionResourceId ?? DamageId ?? OrganogramAreaId ?? Id;
        
        /// <summary>
        /// Symbol label contains string of visible figures of symbol label data point.
        /// It's used to synchronize symbol label with resources tree for symbols with figures with data point as label
        /// For example for 2 plus 1 and 1 plus 0 resources we have 'f:2ADULTS,1CHILD' or 'f:1ADULTS,0CHILD'.
        /// It's generated on backend in BuildAggregateSymbolsDictionaryHelper and send to frontend
        /// <remarks>Backend sends it, in future it may come from API's. It should always be up to date.</remarks>
        /// </summary>
        public string SymbolLabel { get; set; }
    }
}
