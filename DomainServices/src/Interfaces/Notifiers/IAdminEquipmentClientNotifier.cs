/*
 * Declares how admin equipment change events are pushed to clients.
 */
using System.Threading.Tasks;
using ChangeEvents;


namespace Interfaces.Notifiers
{
    public interface IAdminEquipmentClientNotifier
    {
        Task AdminEquipmentChanged(EquipmentChangedEvent changedEvent);
    }
}
