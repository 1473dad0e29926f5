using DomainServices.Contracts.Mission.ChangeEvents;
using System.Threading.Tasks;


namespace Interfaces.Notifiers
{
    /// <summary>
    /// Pushes equipment changes to mission clients.
    /// </summary>
    public interface IMissionEquipmentClientNotifier
    {
        Task MissionEquipmentChanged(EquipmentChangedEvent changedEvent);
    }
}
