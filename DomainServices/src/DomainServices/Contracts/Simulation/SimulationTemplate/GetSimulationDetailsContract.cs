/*
 * Simulation details as read back, which extend the editable details with lists of alarm keywords,
 * alarm details and districts to choose from.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Missions;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

public class GetSimulationDetailsContract : SimulationDetailsContract
{
    public List<AlarmKeywordContract> AlarmKeywords { get; set; }
    public List<AlarmDetailContract> AlarmDetails { get; set; }
    public List<DistrictContract> Districts { get; set; }

    /// <summary>
    /// All three lists start empty rather than null, so the contract can be returned and iterated
    /// before any list is filled.
    /// </summary>
    public GetSimulationDetailsContract()
    {
        AlarmKeywords = new List<AlarmKeywordContract>();
        AlarmDetails = new List<AlarmDetailContract>();
        Districts = new List<DistrictContract>();
    }
}
