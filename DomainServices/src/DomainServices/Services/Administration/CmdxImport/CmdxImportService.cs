/*
 * Imports symbols from a loaded CmdxDto. Only the first Editor section is read, and within it only
 * non-empty Symbols groups do anything. Each symbol's image is normalised, then the symbol is
 * matched against the existing unique values and is edited, skipped or added according to the
 * reaction option. All writes run inside a data transaction nested in a synchronization event
 * transaction, committed data first, then synchronization. Progress counters live on the instance;
 * they are pushed to the client and stored in the container as they change, and FinishImport sends
 * the final totals and clears the container.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Common;
using Common.Enums;
using DomainModel.ChangeEvents;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Contracts.Common;
using DomainServices.DTO.Missions;
using DomainServices.Dto.Administration.Cmdx;
using DomainServices.Interfaces.Administration.CmdxImport;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext;

namespace DomainServices.Services.Administration.CmdxImport;

internal class CmdxImportService : ICmdxImportService
{
    private readonly ICmdxImportFileLoaderService cmdxImportFileLoaderService;
    private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    private readonly ISymbolService symbolService;
    private readonly ISynchronizationMasterService synchronizationMasterService;
    private readonly IImportCmdxContainer importCmdxContainer;
    private readonly IImportClientNotifier importClientNotifier;
    /// <summary>
    /// Import never resets these counters, so they keep accumulating if the same instance runs
    /// another import.
    /// </summary>
    private int Added { get; set; }
    private int Updated { get; set; }
    private int Skipped { get; set; }
    private int InputCount { get; set; }
    private Guid? userId;

    public CmdxImportService(ICmdxImportFileLoaderService cmdxImportFileLoaderService,
        IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
        ISymbolService symbolService,
        ISynchronizationMasterService synchronizationMasterService,
        IImportCmdxContainer importCmdxContainer,
        IImportClientNotifier importClientNotifier)
    {
        this.cmdxImportFileLoaderService = cmdxImportFileLoaderService;
        this.dataContextProvider = dataContextProvider;
        this.symbolService = symbolService;
        this.synchronizationMasterService = synchronizationMasterService;
        this.importCmdxContainer = importCmdxContainer;
        this.importClientNotifier = importClientNotifier;
    }

    public async Task Import(CmdxDto cmdxContract, ReactionIfErrorEnum ifExist)
    {
        userId = cmdxContract.UserId;

        // Only the first Editor entry is used; any further Editor entries and other sections are
        // ignored.
        var resources = cmdxContract.Data
            .Where(o => o.Item1 == global::Common.Enums.Import1Enum.Editor)
            .Select(o => o.Item2)
            .FirstOrDefault();

        // With no Editor section, the import still reports success, with whatever counts are held,
        // and nothing is written.
        if (resources == null)
        {
            await FinishImport(global::Common.Enums.ImportStatusResultEnum.Success, new List<TranslatedClientMessage>());
            return;
        }

        // If an exception escapes inside these blocks, neither Commit runs and FinishImport is not
        // reached, so no final notification is sent.
        using (var synchronizationTransaction = synchronizationMasterService.BeginEventTransaction())
        {
            using (var transaction = dataContextProvider.CreateTransactionScope())
            {
                foreach (var group in resources.Where(x => x.Item2.Any()))
                {
                    // Only Symbols groups are handled; other group kinds pass through without
                    // effect.
                    switch (group.Item1)
                    {
                        case global::Common.Enums.Import2Enum.Symbols:
                            // The cast throws if an item in a Symbols group is not a SymbolDTO.
                            var symbols = group.Item2.Select(x => (SymbolDTO)x).ToList();
                            // Existing unique values are fetched once before the loop, so symbols
                            // added in this loop are not matched against later rows of the same
                            // group.
                            var uniqueValues = await symbolService.GetUniqueValues() ?? new List<UniqueValueContract>();
                            // InputCount is the size of the current group and is what
                            // CanSendNotification compares against for the final progress push.
                            InputCount = symbols.Count;

                            foreach (var dto in symbols)
                            {
                                var symbolContract = dto.ToSymbolContract();
                                // The image is normalised before the unique-value contract is
                                // derived from the symbol.
                                symbolContract.Image = ConvertImage(symbolContract.Image);
                                var rowUniqueValueContract = symbolContract.GetUniqueValueContract();

                                var existingItem = uniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));
                                if (existingItem != null)
                                {
                                    // Only Overwrite edits the matched symbol under its existing
                                    // id; every other reaction counts the row as skipped.
                                    if (ifExist == ReactionIfErrorEnum.Overwrite)
                                    {
                                        symbolContract.Id = existingItem.Id;
                                        await symbolService.Edit(symbolContract);
                                        await IncreaseUpdatedCount();
                                        continue;
                                    }

                                    await IncreaseSkippedCount();
                                    continue;
                                }

                                await symbolService.Add(symbolContract);
                                await IncreaseAddedCount();
                            }
                            break;
                    }
                }

                await transaction.CommitAsync();
            }
            await synchronizationTransaction.Commit();
        }
        await FinishImport(global::Common.Enums.ImportStatusResultEnum.Success, new List<TranslatedClientMessage>());
    }

    /// <summary>
    /// ResultExtra is read from the last stored status before the status is cleared, so it survives
    /// into the final event along with the full counts and messages.
    /// </summary>
    public async Task FinishImport(ImportStatusResultEnum importStatusResult, List<TranslatedClientMessage> translatedClientMessages)
    {
        var resultExtra = importCmdxContainer.GetImportStatus()?.ResultExtra;

        await importCmdxContainer.SetImportStatus(null);
        await importCmdxContainer.SetDataToImport(null, null);
        await importClientNotifier.ImportStatusChanged(new ImportStatusChangedEvent(Added, Updated, Skipped, InputCount, importStatusResult, translatedClientMessages, userId)
        {
            ResultExtra = resultExtra
        });
    }

    /// <summary>
    /// Images of at least 150×150 are cropped to a fixed 116×88 region. For example, a 200×200
    /// image keeps x 20–135 and y 29–116. Smaller images keep their size. Both cases are re-encoded
    /// as PNG.
    /// </summary>
    private byte[] ConvertImage(byte[] data)
    {
        using var ms = new MemoryStream(data);

        Image img = Image.FromStream(ms);

        Bitmap btm = img as Bitmap;

        Bitmap outimage = btm;
        if (btm.Height >= 150 && btm.Width >= 150)
            outimage = btm.Clone(new Rectangle { Height = 88, Width = 116, X = 20, Y = 29 }, btm.PixelFormat);

        using (var outputStream = new MemoryStream())
        {
            outimage.Save(outputStream, ImageFormat.Png);
            return outputStream.ToArray();
        }
    }

    private async Task IncreaseAddedCount()
    {
        Added++;
        await TrySendNotificationWhenCounterChanged(Added);
    }

    private async Task IncreaseUpdatedCount()
    {
        Updated++;
        await TrySendNotificationWhenCounterChanged(Updated);
    }

    private async Task IncreaseSkippedCount()
    {
        Skipped++;
        await TrySendNotificationWhenCounterChanged(Skipped);
    }

    /// <summary>
    /// The check uses only the counter that just changed, not the total processed.
    /// </summary>
    private async Task TrySendNotificationWhenCounterChanged(int value)
    {
        if (CanSendNotification(value))
        {
            var importStatus = new ImportStatusChangedEvent(Added, Updated, Skipped, InputCount, userId);
            await importClientNotifier.ImportStatusChanged(importStatus);
            await importCmdxContainer.SetImportStatus(importStatus);
        }
    }

    private bool CanSendNotification(int value)
    {
        // With InputCount 120 and all rows added, pushes happen at 50, 100 and 120. With 70 added
        // and 50 skipped, they happen at added=50 and skipped=50, and neither counter reaches 120.
        return value % 50 == 0 || value == InputCount;
    }
}
