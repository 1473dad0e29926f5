/*
 * Internal victim form helpers: filling a form for a new or an existing victim, mission triage
 * counts, triage collection points and sectors. Wherever a mission id appears it is nullable;
 * collection points take no mission at all.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;

namespace DomainServices.Interfaces.Victims;

internal interface IVictimFormSubservice
{
    Task<VictimFormContract> FillForm(VictimFormContract formContract, Guid? missionId);
    
    /// <summary>
    /// Overload of FillForm that also takes the id of an existing victim.
    /// </summary>
    Task<VictimFormContract> FillForm(Guid victimId, VictimFormContract formContract, Guid? missionId);

    Task<VictimTriageCountsContract> GetMissionTriageCounts(Guid? missionId);

    IEnumerable<IdentifiableValueItemContract> GetTriageCollectionPoints();
    
    Task<IEnumerable<GetSectorsContract>> GetSectors(Guid? missionId);
}
