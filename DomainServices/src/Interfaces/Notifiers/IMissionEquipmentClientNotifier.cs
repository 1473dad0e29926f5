/*
 * Declares how mission equipment change events are pushed to clients.
 */
using System.Threading.Tasks;
using ChangeEvents;


namespace Interfaces.Notifiers
{
    public interface IMissionEquipmentClientNotifier
    {
        Task MissionEquipmentChanged(EquipmentChangedEvent changedEvent);
    }
}
