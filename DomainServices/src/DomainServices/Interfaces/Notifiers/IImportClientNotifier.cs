/*
 * Reports import status changes; implementing ICsvImportClientNotifier does not satisfy this type.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface IImportClientNotifier
    {
        Task ImportStatusChanged(ImportStatusChangedEvent importStatusChangedEvent);
    }
}
