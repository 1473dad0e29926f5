/*
 * Describes organogram tree nodes built from OrganogramArea entities and their leading unit built
 * from a MissionResource. Each node holds its own actual staff counts and a separate set of Sum
 * counts. Read-only helpers turn both sets into display strings. The node constructor fills only
 * the node's own values; the Sum counts, ScbaValue, IsNominalStaff, Children and LeadingUnit keep
 * their defaults until someone assigns them. The unit constructor falls back from actual to
 * nominal staffing taken from the linked resource.
 */
using System;
using System.Collections.Generic;

using Common.Enums;
using Common.Enums.EntityEnums;

using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;

using DomainServices.Contracts.Mission.Resources;

using JsonSubTypes;

using Newtonsoft.Json;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramTreeItemContract
    {

        public Guid Id { get; set; }        
        public OrganogramAreaTypeEnum Type { get; set; }    
        public Guid? ParentId { get; set; }
        public Guid? SymbolId { get; set; }

        public string Name { get; set; }
        public string Abbreviation { get; set; }
        

        public int SumStaff { get; set; }
        public int SumGroupLeader { get; set; }
        public int SumResourceLeader { get; set; }
        public int SumTotalStaff { get; set; }
        public int SumScbaValue { get; set; }
        public bool SumIsNominalStaff { get; set; }

        /// <summary>
        /// Same pattern as the node's own helpers: parentheses only when SumIsNominalStaff is true,
        /// and "/n" only for a positive SumScbaValue (4 gives "/4", 0 gives "").
        /// </summary>
        public string SumPrefix => SumIsNominalStaff ? "(" : string.Empty;
        public string SumSuffix => SumIsNominalStaff ? ")" : string.Empty;
        public string SumScba => SumScbaValue > 0 ? $"/{SumScbaValue}" : string.Empty;

        public int ActualStaff { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualResourceLeader { get; set; }
        public int ActualTotalStaff { get; set; }

        public int ScbaValue { get; set; }
        public bool IsNominalStaff { get; set; }
        public string Prefix => IsNominalStaff ? "(" : string.Empty;
        public string Suffix => IsNominalStaff ? ")" : string.Empty;
        /// <summary>
        /// ScbaValue 2 gives "/2"; 0 or a negative value gives an empty string.
        /// </summary>
        public string Scba => ScbaValue > 0 ? $"/{ScbaValue}" : string.Empty;

        public string RadioChannel { get; set; }

        public string SymbolLabel { get; set; }

        public int? SortIndex { get; set; }



        public List<GetOrganogramTreeItemContract> Children { get; set; }

        public bool isPlanned { get; set; } = false;

        public GetOrganogramTreeItemUnitContract LeadingUnit { get; set; }

        public Guid? MissionAsOrganogramAreaId { get; set; }
        public Guid? MissionId { get; set; }

        public GetOrganogramTreeItemContract(OrganogramArea organogramArea)
        {
            Id = organogramArea.Id;
            SortIndex = organogramArea.SortingIndex;
            // Type is nullable on the entity; reading Value throws InvalidOperationException when
            // it is null, so every area passed in must have a type.
            Type = organogramArea.Type.Value;

            ParentId = organogramArea.ParentAreaId;

            SymbolId = organogramArea.SymbolId;

            Name = organogramArea.Name;
            Abbreviation = organogramArea.Abbreviation;
            
            ActualStaff = organogramArea.ActualStaff;
            ActualGroupLeader = organogramArea.ActualGroupLeader;
            ActualResourceLeader = organogramArea.ActualResourceLeader;
            // Total staff is the sum of the three counts, for example 5 staff + 1 group leader + 1
            // resource leader gives 7.
            ActualTotalStaff = organogramArea.ActualStaff + organogramArea.ActualGroupLeader + organogramArea.ActualResourceLeader;

            RadioChannel = organogramArea.RadioChannel;

            SymbolLabel = organogramArea.SymbolLabel;
            isPlanned = organogramArea.IsPlanned;

            MissionAsOrganogramAreaId = organogramArea.MissionAsOrganogramAreaId;
            MissionId = organogramArea.MissionId;
        }
    }

    /// <summary>
    /// Holds the leading unit of a tree node, built from a mission resource with counts, radio
    /// channel, FMS status and the organogram type.
    /// </summary>
    public class GetOrganogramTreeItemUnitContract
    {
        public Guid? SymbolId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int ActualStaff { get; set; }
        public int ActualGroupLeader { get; set; }
        public int ActualUnitLeader { get; set; }
        public int ActualTotalStaff { get; set; }
        public string RadioChannel { get; set; }
        public FMSResourceStatusResourceContract FMSUnitStatus { get; set; }
        public OrganogramAreaTypeEnum? OrganogramType { get; set; }
        public GetOrganogramTreeItemUnitContract(MissionResource missionResource, OrganogramAreaTypeEnum ? organogramType)
        {
            SymbolId = missionResource.SymbolId;
            Name = missionResource.Name;
            // A missing resource or resource type yields an empty string instead of null.
            Type = missionResource.Resource?.ResourceType?.Type??"";
            RadioChannel = missionResource.RadioChannel != null? missionResource.RadioChannel.Name : "";
            // An actual count overrides the nominal one; for example, ActualStaffCount null with
            // NominalStaffCount 4 gives 4. Resource is dereferenced without a null check here, so
            // it must be present whenever an actual count is null.
            ActualStaff = missionResource.ActualStaffCount ?? missionResource.Resource.NominalStaffCount;
            ActualGroupLeader = missionResource.ActualGroupLeaderCount ?? missionResource.Resource.NominalGroupLeaderCount;
            ActualUnitLeader = missionResource.ActualResourceLeaderCount ?? missionResource.Resource.NominalResourceLeaderCount;
            // The total is computed from the already resolved values, so it mixes actual and
            // nominal figures when only some actual counts are set.
            ActualTotalStaff = ActualStaff + ActualGroupLeader + ActualUnitLeader;
            // A missing in-mission status stays null instead of being wrapped.
            FMSUnitStatus = !missionResource.InMissionFMSStatusEnum.HasValue ? null : new FMSResourceStatusResourceContract(missionResource.InMissionFMSStatusEnum.Value);
            OrganogramType = organogramType;
        }
    }
}
