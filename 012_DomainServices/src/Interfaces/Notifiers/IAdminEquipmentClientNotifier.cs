using DomainServices.Contracts.Mission.ChangeEvents;
using System.Threading.Tasks;


namespace Interfaces.Notifiers
{
    /// <summary>
    /// Pushes equipment changes to admin clients.
    /// </summary>
    public interface IAdminEquipmentClientNotifier
    {
        Task AdminEquipmentChanged(EquipmentChangedEvent changedEvent);
    }
}
