/*
 * NotifyChanged signals a change; OnChange registers a listener and returns a disposable
 * registration.
 */
namespace DomainServices.Services.DataLakeConfiguration;

public interface IDataLakeConfigurationChangeNotifier
{
    void NotifyChanged();

    IDisposable OnChange(Action listener);
}
