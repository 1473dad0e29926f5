/*
 * Contract for asynchronously opening a disposable scope tied to a storage-policy execution
 * context.
 */
namespace DocumentArchive.Providers.HardDrive.Interfaces;

internal interface IExecutionContextDataContextScopeFactory
{
    Task<IDisposable> CreateSharedScope(HardDriveStoragePolicyExecutionContext executionContext);
}
