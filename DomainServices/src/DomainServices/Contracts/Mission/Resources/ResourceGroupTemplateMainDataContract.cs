/*
 * A group template described as resource data, with its member list, template id and whether a
 * mission uses it.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceGroupTemplateMainDataContract : ResourceMainDataContract
{
    public List<ResourceGroupMemberContract> Members { get; set; }
    public Guid ResourceGroupTemplateId { get; set; }
    public bool IsUsedInMission { get; set; }
}
