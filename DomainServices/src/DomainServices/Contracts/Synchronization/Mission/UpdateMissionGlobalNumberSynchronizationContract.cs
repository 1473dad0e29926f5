/*
 * Carries the new global number for a mission as an int.
 */
using MediatR;

namespace DomainServices.Contracts.Synchronization.Mission;

public class UpdateMissionGlobalNumberSynchronizationContract
{
    public int UpdatedGlobalNumber { get; set; }
}
