/*
 * Sends a MissionDamageChangedEvent to clients through one asynchronous method.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;
public interface IMissionDamageClientNotifier
{
    Task DamageChanged(MissionDamageChangedEvent damageChangeEvent);
}
