namespace MiviZo.AgentsApi.Interfaces;

/// <summary>
/// Only the shared resource GPS and FMS updates, with no operations of its own.
/// </summary>
public interface ISimpleResourceService : IBaseResourceService
{
}
