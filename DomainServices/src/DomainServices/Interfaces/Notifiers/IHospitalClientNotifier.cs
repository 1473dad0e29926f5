/*
 * Delivers a HospitalChangedEvent to clients through a single asynchronous method.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface IHospitalClientNotifier
    {
        Task HospitalChanged(HospitalChangedEvent changedEvent);
    }
}
