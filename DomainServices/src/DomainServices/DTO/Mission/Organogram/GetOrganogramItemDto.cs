/*
 * Builds the view of a single organogram area from its entity. When a mission is linked to the
 * area as a node, the mission's alarm definition, identifier, resources and main station replace
 * the area's own values. Counts, map position and flags are copied directly. The child flag and
 * the resource list are derived from navigation collections, which must be loaded first.
 */
using Common;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Dto.Mission.Organogram
{
    public class GetOrganogramItemDto
    {
        /// <summary>
        /// Only properties carrying IncludeInChangedFieldnames are tagged; the derived and
        /// navigation values from HasAnyChildren down are not.
        /// </summary>
        [IncludeInChangedFieldnames]
        public Guid Id { get; set; }

        [IncludeInChangedFieldnames]
        public OrganogramAreaTypeEnum Type { get; set; }

        [IncludeInChangedFieldnames]
        public Guid? MissionId { get; set; }

        [IncludeInChangedFieldnames]
        public Guid? ParentId { get; set; }

        [IncludeInChangedFieldnames]
        public Guid? SymbolId { get; set; }

        [IncludeInChangedFieldnames]
        public string Name { get; set; }

        [IncludeInChangedFieldnames]
        public string Abbreviation { get; set; }

        [IncludeInChangedFieldnames]
        public string Leader { get; set; }

        [IncludeInChangedFieldnames]
        public int ActualResourceLeader { get; set; }

        [IncludeInChangedFieldnames]
        public int ActualGroupLeader { get; set; }

        [IncludeInChangedFieldnames]
        public int ActualStaff { get; set; }

        [IncludeInChangedFieldnames]
        public int ActualScba { get; set; }

        /// <summary>
        /// Sum of staff, group leaders and resource leaders; SCBA is not added. For example, 6
        /// staff, 1 group leader, 1 resource leader and 4 SCBA give 8.
        /// </summary>
        [IncludeInChangedFieldnames]
        public int ActualTotalStaff { get; set; }

        [IncludeInChangedFieldnames]
        public double? MapLatitude { get; set; }

        [IncludeInChangedFieldnames]
        public double? MapLongitude { get; set; }

        [IncludeInChangedFieldnames]
        public string MapAddress { get; set; }

        public bool HasAnyChildren { get; set; }

        public string SymbolLabel { get; set; }

        public List<GetOrganogramItemResourceDto> Resources { get; set; }

        public string DepartmentStation { get; set; }
        public Guid? DepartmentStationId { get; set; }

        public int? SortIndex { get; set; }

        public bool IsPlanned { get; set; }

        public Guid? MissionAsOrganogramAreaId { get; set; }

        public DomainModel.Entitites.Mission MissionAsOrganogramArea { get; set; }

        /// <summary>
        /// The caller must pass an area whose Type has a value, because .Value on an empty nullable
        /// throws InvalidOperationException. Childrens must also be non-null.
        /// </summary>
        public GetOrganogramItemDto(OrganogramArea organogramArea)
        {
            Id = organogramArea.Id;
            Type = organogramArea.Type.Value;
            MissionId = organogramArea.MissionId;
            ParentId = organogramArea.ParentAreaId;
            SymbolId = organogramArea.SymbolId;
            // A linked mission's AlarmDefinition takes the place of the area's own name, even when
            // the area has a name.
            Name = organogramArea.MissionAsOrganogramArea != null ? organogramArea.MissionAsOrganogramArea.AlarmDefinition : organogramArea.Name;

            if (organogramArea.MissionAsOrganogramArea is DomainModel.Entitites.Mission mission)
            {
                // For a linked mission, the abbreviation is built by the helper from the dispatch
                // number, start date, year id and alarm keyword, and the area's own abbreviation
                // is ignored.
                Abbreviation = MissionIdentifierHelper.GetMissionIdentifier(
                    mission.DispatchNumber,
                    mission.StartDate,
                    mission.YearId,
                    mission.AlarmKeyword);
            }
            else
            {
                Abbreviation = organogramArea.Abbreviation;
            }
            Leader = organogramArea.Leader;
            ActualStaff = organogramArea.ActualStaff;
            ActualGroupLeader = organogramArea.ActualGroupLeader;
            ActualResourceLeader = organogramArea.ActualResourceLeader;
            ActualScba = organogramArea.ActualScba;
            ActualTotalStaff = organogramArea.ActualStaff + organogramArea.ActualGroupLeader + organogramArea.ActualResourceLeader;
            MapLatitude = organogramArea.MapLatitude;
            MapLongitude = organogramArea.MapLongitude;
            MapAddress = organogramArea.MapAddress;
            SortIndex = organogramArea.SortingIndex;
            IsPlanned = organogramArea.IsPlanned;

            MissionAsOrganogramAreaId = organogramArea.MissionAsOrganogramAreaId;
            MissionAsOrganogramArea = organogramArea.MissionAsOrganogramArea;

            // Soft-deleted children, those with a DeleteDate, are ignored. An area whose only
            // children are deleted therefore reports false.
            HasAnyChildren = organogramArea.Childrens
                .Where(s => !s.DeleteDate.HasValue)
                .Any();

            // Non-mission areas list their own resources, and mission-type areas list the linked
            // mission's resources. Both lists drop any resource that has a
            // GroupingMissionResourceId or a DeleteDate. When neither branch applies, Resources
            // stays null rather than empty.
            if (organogramArea.MissionResources != null && organogramArea.Type != OrganogramAreaTypeEnum.Mission)
                Resources = organogramArea.MissionResources
                    .Where(d => !d.GroupingMissionResourceId.HasValue && !d.DeleteDate.HasValue)
                    .Select(a => new GetOrganogramItemResourceDto(a))
                    .ToList();
            else if (organogramArea.Type == OrganogramAreaTypeEnum.Mission
                     && organogramArea.MissionAsOrganogramArea != null
                     && organogramArea.MissionAsOrganogramArea.MissionResources != null)
                Resources = organogramArea.MissionAsOrganogramArea.MissionResources
                    .Where(d => !d.GroupingMissionResourceId.HasValue && !d.DeleteDate.HasValue)
                    .Select(a => new GetOrganogramItemResourceDto(a))
                    .ToList();
            SymbolLabel = organogramArea.SymbolLabel;

            // The linked mission's main station wins over the area's own station whenever a
            // mission is linked and its main station is present.
            if (organogramArea.DepartmentStation != null || organogramArea.MissionAsOrganogramArea?.MainDepartmentStation != null)
            {
                // When neither station is present, both DepartmentStation and DepartmentStationId
                // stay null. The id on the mission side comes from MainDepartmentStationId, not
                // from the station object.
                DepartmentStation = organogramArea.MissionAsOrganogramArea?.MainDepartmentStation != null ? organogramArea.MissionAsOrganogramArea.MainDepartmentStation.Name : organogramArea.DepartmentStation.Name;
                DepartmentStationId = organogramArea.MissionAsOrganogramArea?.MainDepartmentStation != null ? organogramArea.MissionAsOrganogramArea.MainDepartmentStationId : organogramArea.DepartmentStation.Id;
            }
        }
    }
}
