/*
 * Declares how object equipment change events are pushed to clients.
 */
using System.Threading.Tasks;
using ChangeEvents;


namespace Interfaces.Notifiers
{
    public interface IObjectEquipmentClientNotifier
    {
        Task ObjectEquipmentChanged(EquipmentChangedEvent changedEvent);
    }
}
