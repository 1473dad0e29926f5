/*
 * Lists the states a synchronization connection can be in.
 */
namespace DomainServices.Services.Synchronization.Internal
{
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Faulted,
        Disposing
    }
}
