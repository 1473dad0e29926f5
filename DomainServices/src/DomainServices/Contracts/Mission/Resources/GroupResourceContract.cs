/*
 * Input for forming a named group of mission resources: the mission, the member mission resource
 * ids, an optional group leader, symbol and resource type, and a flag that permits a name already
 * in use.
 */
using System;
using System.Collections.Generic;
using Common.Attributes.Validation;

namespace DomainServices.Contracts.Mission.Resources;

public class GroupResourceContract
{
    [TranslatedRequired] public string Name { get; set; }
    [TranslatedRequired] public Guid MissionId { get; set; }
    [TranslatedRequired] public List<Guid> ResourceMemberIds { get; set; }
    [TranslatedRequired] public Guid? GroupLeaderMissionResourceId { get; set; } = null;
    public Guid? SymbolId { get; set; }
    public Guid? ResourceTypeId { get; set; }
    public bool AllowDuplicateName { get; set; }
}
