/*
 * Abstracts the single run action; RunServiceExecutor toggles the service between running and
 * stopped.
 */
namespace MiviZo.SettingsProcessor.Interfaces
{
    public interface IRunServiceExecutor
    {
        Task Execute();
    }
}
