/*
 * Returns the next victim number for a number prefix within a mission.
 */
namespace DomainServices.Interfaces.Victims
{
    public interface IVictimNumberSubservice
    {
        int GetNextVictimNumber(string numberPrefix, Guid missionId);
    }
}
