/*
 * Represents one node of an organogram area tree. Each node holds an area's id, optional parent
 * id, name, abbreviation and type, its child nodes, and three per-area counts.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Mission.Organogram;

public class GetOrgangramItemTreeDto
{
    public Guid Id { get; set; }
    public Guid? ParentAreaId { get; set; }
    public string Name { get; set; }
    public string Abbreviation { get; set; }
    public global::Common.Enums.EntityEnums.OrganogramAreaTypeEnum Type { get; set; }
    /// <summary>
    /// Holds nodes of this same type, so the tree can nest to any depth. It has no initializer, so
    /// it is null until assigned.
    /// </summary>
    public List<GetOrgangramItemTreeDto> Children { get; set; }
    /// <summary>
    /// The three count setters are internal, so only code in this assembly can assign them.
    /// </summary>
    public int ActualResourceLeader { get; internal set; }
    public int ActualStaff { get; internal set; }
    public int ActualGroupLeader { get; internal set; }
}
