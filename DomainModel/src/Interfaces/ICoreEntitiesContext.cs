namespace DomainModel.Interfaces;

/// <summary>
/// Marks the application's entity contexts.
/// </summary>
public interface ICoreEntitiesContext
{
}
