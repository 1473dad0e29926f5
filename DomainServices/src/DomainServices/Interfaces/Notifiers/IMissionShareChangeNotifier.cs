/*
 * Sends a MissionShareChangeEvent together with the id of the mission it belongs to.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface IMissionShareChangeNotifier
    {
        Task SharingChanged(Guid missionId, MissionShareChangeEvent changeEvent);
    }
}
