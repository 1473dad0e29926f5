namespace DomainServices.Interfaces.Synchronization.Internal
{
    public interface ISynchronizationMasterConnectivitySubservice : ISynchronizationConnectivitySubservice
    {
    }
}
