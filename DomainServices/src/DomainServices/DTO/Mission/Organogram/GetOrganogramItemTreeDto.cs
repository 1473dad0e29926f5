/*
 * Node of the organogram tree with identity, name, type and staff counts. Children holds nodes of
 * the same type, so a whole hierarchy nests through it.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Mission.Organogram
{
    public class GetOrganogramItemTreeDto
    {
        [IncludeInChangedFieldnames]
        public Guid Id { get; set; }

        [IncludeInChangedFieldnames]
        public Guid? ParentAreaId { get; set; }

        [IncludeInChangedFieldnames]
        public string Name { get; set; }

        [IncludeInChangedFieldnames]
        public string Abbreviation { get; set; }

        [IncludeInChangedFieldnames]
        public OrganogramAreaTypeEnum Type { get; set; }

        /// <summary>
        /// Unlike the item view, this node has no computed total staff. Children may be null or
        /// empty on leaf nodes, depending on who builds the tree.
        /// </summary>
        public List<GetOrganogramItemTreeDto> Children { get; set; }

        [IncludeInChangedFieldnames]
        public int ActualResourceLeader { get; set; }

        [IncludeInChangedFieldnames]
        public int ActualStaff { get; set; }

        [IncludeInChangedFieldnames]
        public int ActualGroupLeader { get; set; }

        [IncludeInChangedFieldnames]
        public int ActualScba { get; set; }

        public Guid? MissionAsOrganogramAreaId { get; set; }
    }
}
