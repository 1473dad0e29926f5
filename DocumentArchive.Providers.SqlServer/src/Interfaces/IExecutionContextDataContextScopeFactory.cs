using System;

using DocumentArchive.Abstractions.Storage;

using Microsoft.EntityFrameworkCore.Storage;

namespace DocumentArchive.Providers.SqlServer.Interfaces;

/// <summary>
/// Abstraction for creating shared document archive data context scopes backed by an execution context.
/// </summary>
internal interface IExecutionContextDataContextScopeFactory
{
    /// <summary>
    /// Scopes are disposed by the caller; everything inside them shares one context built from the
    /// execution context.
    /// </summary>
    IDisposable CreateSharedScope(IDocumentStorageExecutionContext executionContext);
    /// <summary>
    /// The returned transaction must be committed or disposed by the caller.
    /// </summary>
    IDbContextTransaction CreateSharedTransactionScope(IDocumentStorageExecutionContext executionContext);
    IDisposable CreateSharedScopeForMissionFiles(IDocumentStorageExecutionContext executionContext);
}
