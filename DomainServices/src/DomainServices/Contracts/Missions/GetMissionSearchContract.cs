/*
 * Defines the criteria a client sends to search missions: sorting, free text, start-date bounds,
 * excluded Ids and a nested filter object. Property initializers give a new instance usable
 * defaults. MissionIds is empty, IncludeChildMissions is true, and Filters holds empty lists, so
 * code reading the filters can iterate without null checks. The exceptions are ParentMissions,
 * ExcludedMissionIds and MissionEndDateRange, which stay null unless set. A JSON body that omits a
 * property leaves that default in place.
 */
using System.ComponentModel;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DomainServices.Contracts.Missions;
public class GetMissionSearchContract
{
    public bool IsMultiMissionActive { get; set; } = false;
    public bool IsParentSelection { get; set; } = false;
    /// <summary>
    /// Starts empty rather than null, unlike ExcludedMissionIds, which has no initializer and stays
    /// null until set.
    /// </summary>
    public List<Guid> MissionIds { get; set; } = new List<Guid>();
    public MissionFilterSortColumn? SortColumn { get; set; }
    public ListSortDirection? SortDirection { get; set; }
    public string? SearchText { get; set; }
    public DateTime? StartDateFilterFrom { get; set; }
    public DateTime? StartDateFilterTo { get; set; }
    public List<Guid>? ExcludedMissionIds { get; set; }
    /// <summary>
    /// Defaults to true, so child missions are included unless the caller turns this off.
    /// </summary>
    public bool IncludeChildMissions { get; set; } = true;

    /// <summary>
    /// Each list starts empty, but ParentMissions is explicitly null, and MissionEndDateRange is
    /// left unset and also null. Callers must tell "no parent filter" (null) apart from an empty
    /// list.
    /// </summary>
    public GetMissionSearchFilter Filters { get; set; } = new GetMissionSearchFilter()
    {
        Creator = new List<string>(),
        AlarmDefinition = new List<string>(),
        AlarmKeyword = new List<string>(),
        MissionState = new List<MissionStateLabelEnum>(),
        MissionType = new List<MissionTypeEnum>(),
        ElsMissionType = new List<ElsMissionTypeEnum>(),
        MissionCategory = new List<MissionCategoryEnum>(),
        DepartmentStations = new List<Guid>(),
        ParentMissions = null,
        MultiMissionState = new List<MissionStateEnum>(),
        OnlyMissionWithResources = false,
        OnlyMissionWithoutResources = false
    };

    /// <summary>
    /// Inherits the paging fields of InfiniteLoaderPaginationContract, so one filter object carries
    /// both filter criteria and page position.
    /// </summary>
    public class GetMissionSearchFilter : InfiniteLoaderPaginationContract
    {
        public IEnumerable<string>? AlarmKeyword { get; set; }
        public IEnumerable<string>? AlarmDefinition { get; set; }
        public IEnumerable<string>? Creator { get; set; }

        /// <summary>
        /// Only this enum list uses StringEnumConverter, so its items are written as enum names;
        /// the other enum filters here have no such attribute.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public IEnumerable<MissionStateLabelEnum>? MissionState { get; set; }

        public IEnumerable<MissionTypeEnum>? MissionType { get; set; }
        public IEnumerable<ElsMissionTypeEnum>? ElsMissionType { get; set; }
        public IEnumerable<MissionCategoryEnum>? MissionCategory { get; set; }
        public IEnumerable<Guid>? DepartmentStations { get; set; }
        public List<Guid>? ParentMissions { get; set; }
        /// <summary>
        /// Both default to false; when neither is set, missions are not filtered on whether they
        /// have resources.
        /// </summary>
        public bool OnlyMissionWithResources { get; set; } = false;
        public bool OnlyMissionWithoutResources { get; set; } = false;
        public DateTimeRange? MissionEndDateRange { get; set; }
        public IEnumerable<MissionStateEnum>? MultiMissionState { get; set; }
    }
}
