/*
 * Carries one organogram area for display, built from a GetOrganogramItemDto: identity and parent
 * links, staff counts, map position, assigned resources, symbol and station data. Read-only helper
 * properties turn the nominal-staff flag and the breathing-apparatus count into short strings the
 * view can place around the staff figures. The DTO constructor copies fields directly and sorts
 * the resource list. Some properties are not filled by that constructor and are left to whoever
 * sets them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Dto.Mission.Organogram;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramItemContract
    {
        public Guid Id { get; set; }

        public Guid? ParentId { get; set; }
        public Guid? MissionId { get; set; }

        public OrganogramAreaTypeEnum Type { get; set; }
        public Guid? SymbolId { get; set; }

        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string Leader { get; set; }

        public int ActualStaff { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualResourceLeader { get; set; }
        public int ActualTotalStaff { get; set; }
        public int ActualScba { get; set; }

        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }

        public bool HasAnyChildren { get; set; }

        public List<GetOrganogramItemResourceContract> Resources { get; set; }

        public bool IsNominalStaff { get; set; }
        /// <summary>
        /// While IsNominalStaff is true, the staff figure gets a "(" before it and a ")" after it;
        /// otherwise both affixes are empty strings.
        /// </summary>
        public string StaffPrefix => IsNominalStaff ? "(" : string.Empty;
        public string StaffSufix => IsNominalStaff ? ")" : string.Empty;
        /// <summary>
        /// Yields "/" plus the count only when the count is positive: ActualScba 3 gives "/3",
        /// while 0 or a negative value gives an empty string.
        /// </summary>
        public string Scba => ActualScba > 0 ? $"/{ActualScba}" : string.Empty;

        public string SymbolLabel { get; set; }

        public string DepartmentStationName { get; set; }

        public Guid? DepartmentStationId { get; set; }

        /// <summary>
        /// Starts as an empty list so it is never null by default, because the DTO constructor does
        /// not assign it.
        /// </summary>
        public List<Guid> ChildOrganogramAreaIds { get; set; } = new List<Guid>();

        public int? SortIndex { get; set; }

        public bool IsPlanned { get; set; }

        public string RadioCall { get; set; }
        public string RadioChannel { get; set; }

        public GetOrganogramItemContract()
        {                

            

        }

        /// <summary>
        /// IsNominalStaff, ChildOrganogramAreaIds, RadioCall and RadioChannel are not assigned here
        /// and keep their defaults (false, the empty list, null, null).
        /// </summary>
        public GetOrganogramItemContract(GetOrganogramItemDto contract)
        {
            Id = contract.Id;
            SortIndex = contract.SortIndex;
            MissionId = contract.MissionId;
            ParentId = contract.ParentId;
            Type = contract.Type;
            SymbolId = contract.SymbolId;
            Name = contract.Name;
            Abbreviation = contract.Abbreviation;
            Leader = contract.Leader;

            ActualTotalStaff = contract.ActualTotalStaff;
            ActualResourceLeader = contract.ActualResourceLeader;
            ActualGroupLeader = contract.ActualGroupLeader;
            ActualStaff = contract.ActualStaff;
            ActualScba = contract.ActualScba;

            MapLatitude = contract.MapLatitude;
            MapLongitude = contract.MapLongitude;
            MapAddress = contract.MapAddress;

            HasAnyChildren = contract.HasAnyChildren;

            // A null DTO list becomes an empty list. Otherwise leading resources come first, since
            // true ranks above false in descending order, and ties are ordered by name. For
            // example, [B plain, C leading, A plain] becomes [C, A, B].
            Resources = contract.Resources is null
                ? new List<GetOrganogramItemResourceContract>()
                : contract.Resources
                     .OrderByDescending(d => d.IsOrganogramLeadingResource)
                     .ThenBy(d => d.Name).Select(a => new GetOrganogramItemResourceContract(a)).ToList();

            SymbolLabel = contract.SymbolLabel;

            DepartmentStationName = contract.DepartmentStation;

            DepartmentStationId = contract.DepartmentStationId;

            IsPlanned = contract.IsPlanned;

        }


    }
}
