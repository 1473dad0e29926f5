using DomainServices.Contracts.Mission.ChangeEvents;
using System.Threading.Tasks;


namespace Interfaces.Notifiers
{
    /// <summary>
    /// Pushes equipment changes to object clients.
    /// </summary>
    public interface IObjectEquipmentClientNotifier
    {
        Task ObjectEquipmentChanged(EquipmentChangedEvent changedEvent);
    }
}
