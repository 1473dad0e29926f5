/*
 * Handles planned shutdowns and restarts of the host, and a database reset for synchronization
 * clients. RequestShutdown records a reason and a restart flag in int fields read with Volatile
 * and written with Interlocked, then stops the application. HandleShutdownReasonAsync runs during
 * shutdown: for RecreateDatabaseAndRestart on a Client role it exports the data to keep into a
 * .cxdf file in the startup_imports folder and deletes the database, and for either restart reason
 * it ends the process. On the next start, PreAppStartupAsync imports each .cxdf file in that
 * folder under the hosted-service executor identity, records the client state, emits a reset event
 * and requests a restart.
 */
using Common;
using static Common.Consts;
using Common.Enums.EntityEnums;
using Common.Logging;
using Common.Security;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.CxdfExport;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Repositories;
using DomainServices.Services.Synchronization.Helpers;
using Enums;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Enums;

namespace Services.Application;

/// <summary>
/// Host control implementation that provides self-termination functionality.
/// Can only initiate shutdown, cannot start the host.
/// </summary>
public sealed class HostControl : IHostControl
{
    private readonly IServiceProvider _serviceProvider;
    private readonly IHostApplicationLifetime _applicationLifetime;
    /// <summary>
    /// The export name adds another underscore after this prefix, so files are named resetclient__
    /// followed by the file time.
    /// </summary>
    private const string ResetClientFilePrefix = "resetclient_";
    /// <summary>
    /// Holds an EHostShutdownReason as an int so it can be used with Interlocked and Volatile
    /// across threads.
    /// </summary>
    private int _reason = 0;
    /// <summary>
    /// 1 means a restart was requested and 0 means it was not.
    /// </summary>
    private int _restartRequested = 0;

    public HostControl(IServiceProvider serviceProvider, IHostApplicationLifetime applicationLifetime)
    {
        _serviceProvider = serviceProvider;
        _applicationLifetime = applicationLifetime;
    }

    public EHostShutdownReason Reason => (EHostShutdownReason)Volatile.Read(ref _reason);

    public bool RestartRequested => Volatile.Read(ref _restartRequested) == 1;

    /// <summary>
    /// Only the flag is reset; Reason keeps its last value.
    /// </summary>
    public void ClearRestartRequest() => Interlocked.Exchange(ref _restartRequested, 0);

    /// <summary>
    /// The reason is stored before StopApplication so that HandleShutdownReasonAsync, running
    /// during the stop, reads it. A later call overwrites the reason, but once set the restart flag
    /// stays 1 until ClearRestartRequest.
    /// </summary>
    public void RequestShutdown(EHostShutdownReason reason)
    {
        Interlocked.Exchange(ref _reason, (int)reason);

        // Other reasons leave the flag as it was rather than clearing it.
        if (reason is EHostShutdownReason.Restart or EHostShutdownReason.RecreateDatabaseAndRestart)
            Interlocked.Exchange(ref _restartRequested, 1);

        _applicationLifetime.StopApplication();
    }

    public async Task HandleShutdownReasonAsync(CancellationToken ct)
    {
        // Read once so both steps below act on the same reason; any other reason makes this method
        // return without doing anything.
        var reason = this.Reason;

        // 1) Heavy before-start work happens during StopAsync (after ports are closed)
        if (reason is EHostShutdownReason.RecreateDatabaseAndRestart)
        {
            using var scope = _serviceProvider.CreateScope();

            var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
            // Throws unless exactly one hosted-service executor user exists, and then nothing
            // below runs, FailFast included.
            var claims = await GetClaims(scope);

            using (securityContextProvider.Impersonate(claims))
            {
                await RecreateDatabase(scope, ct);
            }
        }

        // 2) Exit the process so the wrapper script can restart us
        // FailFast is "immediate", so make sure you only call it AFTER the above work completes.
        if (reason is EHostShutdownReason.RecreateDatabaseAndRestart or EHostShutdownReason.Restart)
        {
            // Not reached if RecreateDatabase rethrows a cancellation; other errors there are
            // swallowed, so the process still ends.
            Environment.FailFast("Planned restart requested");
        }
    }

    /// <summary>
    /// Does nothing unless the synchronization role is Client. Errors other than cancellation are
    /// logged and reported to the master but not rethrown.
    /// </summary>
    private async Task RecreateDatabase(IServiceScope scope, CancellationToken ct)
    {
        var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
        var role = synchronizationSettingsService.GetSynchronizationRole();

        if (role != SynchronizationRoleEnum.Client)
            return;

        var logger = scope.ServiceProvider.GetRequiredService<ILogger>();

        try
        {
            logger.Info("starting RecreateDatabase.");

            var exportService = scope.ServiceProvider.GetRequiredService<ICxdfExportService>();

            var tree = await exportService.GetResetDbStructureTreeAsync();
            // Flattens the reset tree into the leaf selections the export accepts.
            var selectedItems = GetSelectionFromTree(tree.Data);

            var dataToKeep = await exportService.Export(selectedItems);

            var folder = this.StartupImportCxdfFilePath;
            // ToFileTime gives a tick count, so exports made at different moments get different
            // names.
            var tempFilePath = Path.Combine(folder, $"{ResetClientFilePrefix}_{DateTimeOffset.Now.ToFileTime()}.cxdf");

            // Written before the delete, so a failed write jumps to the catch and the database is
            // left in place.
            await File.WriteAllBytesAsync(tempFilePath, dataToKeep);

            var dbProvider = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>();
            var dbContext = dbProvider.Get();

            // Only drops the database; nothing in this method creates it again.
            await dbContext.Database.EnsureDeletedAsync();

            logger.Info("Database was successfully deleted.");
        }
        catch (OperationCanceledException)
        {
            logger.Info("RecreateDatabase canceled during shutdown.");
            throw;
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error while recreating database.");

            try
            {
                var eventEmitter = scope.ServiceProvider.GetRequiredService<IEventEmitter>();
                var clientInfo = synchronizationSettingsService.GetSynchronizationClientInfo();

                var contract = new ResetClientDataBaseContract
                {
                    ClientName = clientInfo.ClientName,
                    State = ClientDataBaseState.ErrorResettingDataBase
                };

                // Nested in its own try so a failed emit is logged and swallowed and does not hide
                // the original error, which was logged above.
                await EmitStartInitialSyncAsync(eventEmitter, SitesIds.CommandxSiteId, clientInfo.ClientName, contract);
            }
            catch (Exception emitEx)
            {
                logger.Error(emitEx, "Failed to emit ErrorResettingDataBase event.");
            }
        }
    }

    /// <summary>
    /// Wraps the contract in a System_ResetDB synchronization event whose single header is the
    /// client name and sends it to the to-master session header exchange.
    /// </summary>
    private Task EmitStartInitialSyncAsync(IEventEmitter eventEmitter, Guid siteId, string clientName, ResetClientDataBaseContract contract)
    {
        var evnt = new BaseSynchronizationEvent(SynchronizationEventType.System_ResetDB, SynchronizationEventCategory.Synchronization, contract, null, siteId)
        {
            Headers = new List<string>
            {
                clientName,
            },
        };

        return eventEmitter.EmitEvent(
            evnt,
            SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName(),
            true,
            false,
            false,
            evnt.Headers);
    }

    public string StartupImportCxdfFilePath
    {
        get
        {
            // The startup_imports folder sits under the application documents main directory.
            var applicationDriveLetter = FileSettings.ApplicationDocuments.MainDirectoryPath;
            var folder = Path.Combine(applicationDriveLetter, "startup_imports");
            // Every read of this property creates the folder if it is missing, so callers can
            // write or enumerate without checking.
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return folder;
        }
    }

    /// <summary>
    /// Returns at once when no .cxdf file is waiting, so a normal start requests no shutdown.
    /// </summary>
    public async Task PreAppStartupAsync(CancellationToken ct)
    {
        var dir = StartupImportCxdfFilePath;

        // Materialized first so deleting or renaming files inside the loop does not disturb the
        // enumeration.
        var files = Directory
            .EnumerateFiles(dir, "*.cxdf", SearchOption.TopDirectoryOnly)
            .ToList();

        if (files.Count == 0)
        {
            return;
        }

        using var scope = _serviceProvider.CreateScope();
        var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
        var synchronizationClientRepository = scope.ServiceProvider.GetRequiredService<IRepository<SynchronizationClient>>();

        var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
        var eventEmitter = scope.ServiceProvider.GetRequiredService<IEventEmitter>();
        var clientInfo = synchronizationSettingsService.GetSynchronizationClientInfo();

        var logger = scope.ServiceProvider.GetRequiredService<ILogger>();

        var claims = await GetClaims(scope);
        using (securityContextProvider.Impersonate(claims))
        {
            logger.Info("Starting import.");

            // One failed file turns the whole state into ErrorResettingDataBase. For example, with
            // three files where the second fails, the first and third are deleted, the second is
            // renamed to .error, and the reported state is the error state.
            var state = ClientDataBaseState.Active;
            foreach (var file in files)
            {
                var ok = await ImportCxdfAsync(scope, file, ct);

                // A failed file has already been renamed to .error by ImportCxdfAsync, so it no
                // longer matches the *.cxdf pattern on the next start.
                if (ok && File.Exists(file))
                    File.Delete(file);
                else if (!ok)
                    state = ClientDataBaseState.ErrorResettingDataBase;
            }

            logger.Info("import finished.");

            // Only the first client row is updated; if none exists a new one is added with no
            // synchronization yet.
            var client = synchronizationClientRepository.GetFirstOrDefault();
            if (client is not null)
            {
                client.ClientState = state;
                await synchronizationClientRepository.UpdateAsync(client);
            }
            else
            {
                await synchronizationClientRepository.AddAsync(new SynchronizationClient
                {
                    LastSynchronizedGlobalEventId = null,
                    ClientState = state,
                    State = SynchronizationClientStateEnum.NoSynchronization,
                });
            }

            var contract = new ResetClientDataBaseContract
            {
                ClientName = clientInfo.ClientName,
                State = state
            };

            await EmitStartInitialSyncAsync(eventEmitter, SitesIds.CommandxSiteId, clientInfo.ClientName, contract);
        }

        // Request a controlled shutdown so the wrapper can restart us right after the import completes.
        // This must be the LAST thing this startup task does.
        this.RequestShutdown(EHostShutdownReason.Restart);
    }

    /// <summary>
    /// Returns true on success and false after logging and renaming the file. A cancellation is
    /// rethrown, which ends the loop in PreAppStartupAsync and leaves the remaining files for the
    /// next start.
    /// </summary>
    private async Task<bool> ImportCxdfAsync(IServiceScope scope, string file, CancellationToken ct)
    {
        var cxdfImportFileLoaderService = scope.ServiceProvider.GetRequiredService<ICxdfImportFileLoaderService>();
        var importService = scope.ServiceProvider.GetRequiredService<ICxdfImportService>();

        var logger = scope.ServiceProvider.GetRequiredService<ILogger>();

        try
        {
            // Declared inside the try, so the stream is closed before the catch tries to rename
            // the file.
            await using var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);

            var fileInfo = new FileInfo(file);

            // The file is wrapped as a FormFile so the loader can treat it like an uploaded
            // attachment.
            var contractCxdf = new DomainServices.Contracts.Administration.CxdfImport.ImportCxdfFileContract()
            {
                UploadedAttachment = new FormFile(fileStream, 0, fileInfo.Length, Path.GetFileNameWithoutExtension(file), Path.GetFileName(file))
            };

            var dto = await cxdfImportFileLoaderService.LoadData(contractCxdf, false);

            // Rows that fail are skipped rather than aborting the import, and the data is imported
            // as the user the loader returned.
            await importService.Import(dto.Data, Common.Enums.ReactionIfErrorEnum.Skip, dto.UserId);

            return true;
        }
        catch (OperationCanceledException)
        {
            // Let shutdown happen
            throw;
        }
        catch (Exception ex)
        {
            logger.Error(ex, $"Error importing startup cxdf file {file}");

            try
            {
                // Any older .error file is removed first because File.Move without overwrite
                // throws when the target exists.
                var errorFilePath = file + ".error";

                if (File.Exists(errorFilePath))
                    File.Delete(errorFilePath);

                if (File.Exists(file))
                    File.Move(file, errorFilePath);
            }
            catch (Exception moveEx)
            {
                logger.Error(moveEx, $"Failed to move bad startup cxdf file {file} to .error");
            }

            return false;
        }
    }

    /// <summary>
    /// Recursively collects leaves: a node with children adds only its descendants' selections, a
    /// category leaf without an EntityId is dropped, and a leaf with no ImportSection is dropped.
    /// For example, a parent with children A (DbCategory, EntityId null) and B (with an
    /// ImportSection) yields only B.
    /// </summary>
    private List<CxdfExportSelectedTreeItemContract> GetSelectionFromTree(List<CxdfExportTreeItemContract> items)
    {
        var selectionItems = new List<CxdfExportSelectedTreeItemContract>();

        foreach (var item in items)
        {
            // More robust than "if (item.Children != null)" because it covers empty lists too
            if (item.Children is { Count: > 0 })
            {
                selectionItems.AddRange(GetSelectionFromTree(item.Children));
                continue;
            }

            if (item.ImportSection is (ExportItemEnum.DbCategory or ExportItemEnum.RequiredDbCategory) && item.EntityId == null)
            {
                continue;
            }

            if (item.ImportSection is not null)
            {
                selectionItems.Add(new CxdfExportSelectedTreeItemContract
                {
                    Id = item.Id,
                    ImportSection = item.ImportSection.Value
                });
            }
        }

        return selectionItems;
    }

    private async Task<ClaimsWithSiteIdContract> GetClaims(IServiceScope scope)
    {
        var userRepository = scope.ServiceProvider.GetRequiredService<ISecurityEntitiesRepository<User>>();
        // SingleAsync throws if there is no such user or more than one.
        var user = await userRepository.GetMany(x => x.TypeOfUser == TypeOfUserEnum.HostedServiceExecutor).SingleAsync();

        // These claims give the impersonated context the executor's id, its user type and the main
        // site id.
        return new ClaimsWithSiteIdContract
        {
            SiteId = SitesIds.CommandxSiteId,
            TypeOfUser = (int)TypeOfUserEnum.HostedServiceExecutor,
            UserId = user.Id,
        };
    }
}
