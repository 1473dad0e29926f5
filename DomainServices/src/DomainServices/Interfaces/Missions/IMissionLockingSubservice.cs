/*
 * Declares synchronous locking and unlocking of a Mission entity. Each call takes an optional
 * timestamp that defaults to null.
 */
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Missions
{
    public interface IMissionLockingSubservice
    {
        void SetMissionEntityLocked(DomainModel.Entitites.Mission mission, DateTime? dateModified = null);
        void SetMissionEntityUnlocked(DomainModel.Entitites.Mission mission, DateTime? dateModified = null);
    }
}
