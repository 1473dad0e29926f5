namespace Interfaces.CommonServices
{
    /// <summary>
    /// Marks a contract whose [ResolveIfNotExists] ids are resolved by IResolveNoneExistsDependenciesService.
    /// </summary>
    public interface IResolveNoneExistsDependenciesContract
    {
    }
}
