namespace DomainServices.Interfaces.Notifiers;

/// <summary>
/// Records that the synchronization clients changed, so clients are told at the next interval.
/// </summary>
public interface ISynchronizationClientsClientNotifier
{
    void MarkChange();
}
