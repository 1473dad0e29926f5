namespace DomainServices.Settings.Core.Interfaces;

/// <summary>
/// A setting that can only be read.
/// </summary>
public interface IReadOnlySetting<T> : IReadableSetting<T>
{
}
