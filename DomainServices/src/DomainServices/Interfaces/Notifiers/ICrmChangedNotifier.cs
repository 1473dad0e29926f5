/*
 * Sends CRM task, shift schedule and timeline event changes; only the schedule call carries no
 * event.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface ICrmChangedNotifier
    {
        Task TaskChanged(CrmTaskChangedEvent changeEvent);

        Task ShiftScheduleChanged();

        Task TimelineEventChaged(CrmTimeLineEventChangedEvent changeEvent);
    }
}
