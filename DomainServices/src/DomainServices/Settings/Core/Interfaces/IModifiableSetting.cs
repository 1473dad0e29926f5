namespace DomainServices.Settings.Core.Interfaces;

/// <summary>
/// A setting that can be read and written, globally or for one id.
/// </summary>
public interface IModifiableSetting<T> : IReadableSetting<T>, IWriteableSetting<T>
{
}
