/*
 * Signals that ticker messages changed for a mission, identified only by its id.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Notifiers
{
    public interface INewsMessageClientNotifier
    {
        Task SendTickerMessagesChanged(Guid missionId);
    }
}
