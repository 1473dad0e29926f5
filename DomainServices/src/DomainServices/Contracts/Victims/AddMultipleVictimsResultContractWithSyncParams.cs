/*
 * Extends the multiple-victims result with the added victims, shaped as synchronization contracts.
 */
using DomainServices.Contracts.Synchronization.Mission;

namespace DomainServices.Contracts.Victims;

public class AddMultipleVictimsResultContractWithSyncParams : AddMultipleVictimsResultContract
{
    public List<VictimForAddMultipleSynchronizationContract> AddedVictims { get; set; }
}
