namespace Interfaces.CommonServices;

/// <summary>
/// Marks a value that ICacheService may cache under keys of type TKey.
/// </summary>
public interface ICacheableEntity<TKey> where TKey : class, ICacheKeyEntity
{
}
