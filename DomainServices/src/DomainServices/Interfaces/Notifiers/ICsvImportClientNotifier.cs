/*
 * Reports import status changes; it has the same shape as IImportClientNotifier but is a distinct
 * type.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface ICsvImportClientNotifier
    {
        Task ImportStatusChanged(ImportStatusChangedEvent importStatusChangedEvent);
    }
}
