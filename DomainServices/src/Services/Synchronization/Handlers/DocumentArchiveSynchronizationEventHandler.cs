/*
 * Applies synchronized document archive operations: create, rename, delete, share-setting updates
 * and received file chunks. HandleEvent and ResolveEvent both open a scope for the event's session
 * and run the base step. They then pass a DocumentArchiveOperationContract callback to the base
 * class's HandleSingleOperation or ResolveSingleOperation. For create, rename, delete and chunk
 * operations, the callback asks the operations matcher for the service that fits the contract's
 * SenderReceiverType and forwards the payload. Share-setting updates instead go to the share
 * service, after the payload is converted to the share form type when needed.
 */
using Common.Enums.EntityEnums;
using Contracts.DocumentArchive;
using DomainModel.Entitites;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;
using Newtonsoft.Json.Linq;

namespace Services.Synchronization.Handlers;

/// <summary>
/// The base class is bound to DocumentArchiveShare records through the repository passed to its
/// constructor, while the file operations themselves run in matcher-chosen services.
/// </summary>
public class DocumentArchiveSynchronizationEventHandler
    : BaseEntitySynchronizationEventHandler<DocumentArchiveShare>, ISynchronizationEventHandler
{
    /// <summary>
    /// Maps a SenderReceiverType to the operations service used for create, rename, delete and
    /// chunk events.
    /// </summary>
    private readonly IDocumentArchiveOperationsMatcher documentArchiveOperationsMatcher;
    private readonly IDocumentArchiveShareService documentArchiveShareService;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public DocumentArchiveSynchronizationEventHandler(IDocumentArchiveOperationsMatcher documentArchiveOperationsMatcher,
        IDocumentArchiveShareService documentArchiveShareService,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IRepository<DocumentArchiveShare> entityRepository)
        : base(entityRepository)
    {
        this.documentArchiveOperationsMatcher = documentArchiveOperationsMatcher;
        this.documentArchiveShareService = documentArchiveShareService;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    /// <summary>
    /// Event types outside the five archive cases fall through the switch and are ignored after
    /// base processing.
    /// </summary>
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.HandleEvent(currentEvent);
            switch (currentEvent.EventType)
            {
                case SynchronizationEventType.DocumentArchive_Create:
                    // Each case wraps its work in a lambda so the base HandleSingleOperation
                    // controls when, and whether, the operation runs.
                    await this.HandleSingleOperation<DocumentArchiveOperationContract>(currentEvent, async (contract) =>
                    {
                        await this.HandleCreate(currentEvent, contract);
                    });
                    break;
                case SynchronizationEventType.DocumentArchive_Rename:
                    await this.HandleSingleOperation<DocumentArchiveOperationContract>(currentEvent, async (contract) =>
                    {
                        await this.HandleRename(contract);
                    });
                    break;
                case SynchronizationEventType.DocumentArchive_Delete:
                    await this.HandleSingleOperation<DocumentArchiveOperationContract>(currentEvent, async (contract) =>
                    {
                        await this.HandleDelete(currentEvent, contract);
                    });
                    break;
                case SynchronizationEventType.DocumentArchive_UpdateShareSettings:
                    await this.HandleSingleOperation<DocumentArchiveOperationContract>(currentEvent, async (contract) =>
                    {
                        await this.UpdateShareSettings(currentEvent, contract);
                    });
                    break;
                case SynchronizationEventType.DocumentArchive_AddChunck:
                    await this.HandleSingleOperation<DocumentArchiveOperationContract>(currentEvent, async (contract) =>
                    {
                        await this.AddChunk(currentEvent, contract);
                    });
                    break;
            }
        }
    }


    /// <summary>
    /// The event parameter is used only to read its first header, which goes to the share service.
    /// </summary>
    private async Task UpdateShareSettings(BaseSynchronizationEvent currentEvent, DocumentArchiveOperationContract contract)
    {
        object value = contract.Contract;
        // A payload deserialized without type information arrives as a JObject, so it is converted
        // to the share form type before the type test below.
        if (value is JObject jObject)
        {
            value = jObject.ToObject<DocumentArchiveShareFormInputContract>();
        }
        // A payload that is neither a JObject nor a share form is skipped silently.
        if (value is DocumentArchiveShareFormInputContract shareform)
            await this.documentArchiveShareService.Update(shareform, currentEvent.Headers.FirstOrDefault());
    }

    private async Task HandleCreate(BaseSynchronizationEvent currentEvent, DocumentArchiveOperationContract contract)
    {
        // The null-forgiving operator only silences the compiler; a null Contract still reaches
        // HandelCreate.
        var service = documentArchiveOperationsMatcher.GetValidDocumentArchiveOperationsHandlerService(contract.SenderReceiverType);
        await service.HandelCreate(contract.Contract!);
    }

    /// <summary>
    /// Unlike its siblings, rename takes only the contract, because the event is not needed to
    /// route it.
    /// </summary>
    private async Task HandleRename(DocumentArchiveOperationContract contract)
    {

        var service = documentArchiveOperationsMatcher.GetValidDocumentArchiveOperationsHandlerService(contract.SenderReceiverType);
        await service.HandelRename(contract.Contract!);

    }

    /// <summary>
    /// Chunks are handed to the matched service one event at a time; this handler keeps no chunk
    /// state.
    /// </summary>
    private async Task AddChunk(BaseSynchronizationEvent currentEvent, DocumentArchiveOperationContract contract)
    {
        var service = documentArchiveOperationsMatcher.GetValidDocumentArchiveOperationsHandlerService(contract.SenderReceiverType);
        await service.HandelReceivedChunk(contract.Contract!);
    }

    private async Task HandleDelete(BaseSynchronizationEvent currentEvent, DocumentArchiveOperationContract contract)
    {
        var service = documentArchiveOperationsMatcher.GetValidDocumentArchiveOperationsHandlerService(contract.SenderReceiverType);
        await service.HandelDelete(contract.Contract!);
    }

    /// <summary>
    /// Mirrors HandleEvent but goes through ResolveSingleOperation and returns its result.
    /// </summary>
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (this.synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.ResolveEvent(currentEvent);
            return currentEvent.EventType switch
            {
                SynchronizationEventType.DocumentArchive_Create => await this.ResolveSingleOperation<DocumentArchiveOperationContract>(currentEvent, (a) => DateTime.UtcNow,
                    async (contract) =>
                    {
                        await this.HandleCreate(currentEvent, contract);
                    }),
                SynchronizationEventType.DocumentArchive_Rename => await this.ResolveSingleOperation<DocumentArchiveOperationContract>(currentEvent, (a) => DateTime.UtcNow,
                    async (contract) =>
                    {
                        await this.HandleRename(contract);
                    }),
                SynchronizationEventType.DocumentArchive_Delete => await this.ResolveSingleOperation<DocumentArchiveOperationContract>(currentEvent, null,
                    async (contract) =>
                    {
                        await this.HandleDelete(currentEvent, contract);
                    }),
                SynchronizationEventType.DocumentArchive_UpdateShareSettings => await this.ResolveSingleOperation<DocumentArchiveOperationContract>(currentEvent, null,
                    async (contract) =>
                    {
                        await this.UpdateShareSettings(currentEvent, contract);
                    }),
                SynchronizationEventType.DocumentArchive_AddChunck => await this.ResolveSingleOperation<DocumentArchiveOperationContract>(currentEvent, null,
                    async (contract) =>
                    {
                        await this.AddChunk(currentEvent, contract);
                    })
            };
        }
    }


    /// <summary>
    /// The category is fixed at construction through an initialized getter-only property.
    /// </summary>
    public override SynchronizationEventCategory EventCategory { get; } = SynchronizationEventCategory.DocumentArchive;
}
