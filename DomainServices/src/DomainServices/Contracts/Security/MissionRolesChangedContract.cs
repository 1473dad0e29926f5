/*
 * Identifies the user and mission whose roles changed; the parameterless constructor leaves both
 * ids as Guid.Empty until they are set.
 */
using System;

namespace DomainServices.Contracts.Security;

public class MissionRolesChangedContract
{
    public Guid UserId { get; set; }

    public Guid MissionId { get; set; }

    public MissionRolesChangedContract()
    {
    }

    public MissionRolesChangedContract(Guid userId, Guid missionId)
    {
        UserId = userId;
        MissionId = missionId;
    }
}
