/*
 * Base resource data plus the id of the resource it stands for.
 */
using System;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceGroupMemberContract : ResourceMainDataContract
{
    public Guid ResourceId { get; set; }
}
