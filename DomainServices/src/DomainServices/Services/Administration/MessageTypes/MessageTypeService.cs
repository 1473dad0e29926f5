/*
 * Creates, edits, soft-deletes, reads and exports message types, together with the roles that
 * receive them. Add and Edit share one data-context scope and one transaction. Inside it, the
 * current diary default is cleared before the synchronization subservice writes the entity. Stored
 * synchronization events are published and the client notifier is called only after the commit.
 * Every contract sent to clients or returned comes from GetMessageTypeContract, which queries
 * receivers and active roles for each message type.
 */
using Common;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Messages.Types;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MessageTypes;
using DomainServices.Interfaces.Notifiers.Messages;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace DomainServices.Services.Administration.MessageTypes;

public class MessageTypeService : IMessageTypeService
{
    private readonly IRepository<MessageType> messageTypeRepository;
    private readonly IRepository<MessageTypeReceiver> messageTypeReceiverRepository;
    private readonly IRepository<Role> roleRepository;
    private readonly IMessageTypeSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IMessageTypesClientNotifier messageTypesClientNotifier;

    public MessageTypeService(IRepository<MessageType> messageTypeRepository,
        IRepository<MessageTypeReceiver> messageTypeReceiverRepository,
        IRepository<Role> roleRepository,
        IMessageTypeSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IMessageTypesClientNotifier messageTypesClientNotifier)
    {
        this.messageTypeRepository = messageTypeRepository;
        this.messageTypeReceiverRepository = messageTypeReceiverRepository;
        this.roleRepository = roleRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
        this.messageTypesClientNotifier = messageTypesClientNotifier;
    }

    /// <inheritdoc />
    public async Task<Guid?> GetIdByNameAsync(string name)
    {
        // Soft-deleted types are not filtered out here, and a name with no match yields null
        // rather than an exception.
        return (await messageTypeRepository.GetFirstOrDefaultAsync(u => u.Name == name))?.Id;
    }

    /// <inheritdoc />
    public bool Any(Guid id)
    {
        return messageTypeRepository.Any(x => x.Id == id);
    }

    /// <inheritdoc />
    public async Task<AddOperationResultContract> Add(MessageTypeInputFormContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        // The shared scope wraps the transaction, so the default reset, the add and the commit all
        // run against the same scope.
        using (dataContextProvider.CreateSharedDataContextScope())
        await using (var transactionScope = dataContextProvider.CreateTransactionScope())
        {
            if (addContract.DefaultForDiary)
            {
                var currentDefaultForDiaryMessageTypeId = await GetDefaultForDiary();
                if (currentDefaultForDiaryMessageTypeId.HasValue)
                {
                    // The stub carries only Id, the stored Name and IsDefaultForDiary = false, and
                    // the update names only IsDefaultForDiary.
                    var previousDefaultDiaryMessageType = await GetMessageTypeToResetIsDefaultForDiary(currentDefaultForDiaryMessageTypeId);
                    await messageTypeRepository.UpdateSinglePropertyAsync(previousDefaultDiaryMessageType, m => m.IsDefaultForDiary);
                }
            }

            var entity = await synchronizationSubservice.Add(addContract,
                new SynchronizationCreationParams(syncedEntityParams, false));

            // The commit comes before event publishing and client notification, so if the commit
            // throws, neither of them runs.
            await transactionScope.CommitAsync();
            await synchronizationSubservice.PublishStoredEvents();

            await messageTypesClientNotifier.Notify(new MessageTypeChangeEvent(global::Common.Enums.EntityEnums.ActionTypeEnum.Add, GetMessageTypeContract(entity)));

            // The new entity's id is returned with a success flag and an empty message.
            return new AddOperationResultContract(entity.Id, true, string.Empty);
        }
    }

    /// <summary>
    /// Marks message types as deleted by setting DeleteDate instead of removing their rows.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // The id filter runs in the database, and the deleted-date check runs in memory. Rows
            // that already have a DeleteDate keep it. For ids {A, B}, where B was deleted earlier,
            // only A is stamped and updated.
            var typesToRemove = messageTypeRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToList().Where(p => p.DeleteDate == null)
                .Select(p =>
                {
                    p.DeleteDate = dateDeleted ?? DateTime.UtcNow;
                    return p;
                }).ToList();

            messageTypeRepository.UpdateRange(typesToRemove);
            // If every id was missing or already deleted, no event or notification is sent, but
            // success is still returned.
            if (typesToRemove.Any())
            {
                // The event carries the full requested id list, including ids that were skipped,
                // and the SiteId of the first stamped type only.
                await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, siteId: typesToRemove.First().SiteId);
                await messageTypesClientNotifier.Notify(new MessageTypeChangeEvent(global::Common.Enums.EntityEnums.ActionTypeEnum.Delete, typesToRemove.Select(type => GetMessageTypeContract(type)).ToList()));
            }

            return new OperationResultContract(true, string.Empty);
        }
    }

    /// <inheritdoc />
    public async Task<OperationResultContract> Edit(MessageTypeInputFormContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        await using (var transactionScope = dataContextProvider.CreateTransactionScope())
        {
            if (editContract.DefaultForDiary)
            {
                var currentDefaultForDiaryMessageTypeId = await GetDefaultForDiary();
                // When the edited type is already the default, the reset is skipped. Otherwise it
                // would be cleared and then set again within the same transaction.
                if (currentDefaultForDiaryMessageTypeId != null && currentDefaultForDiaryMessageTypeId != editContract.Id)
                {
                    var previousDefaultDiaryMessageType = await GetMessageTypeToResetIsDefaultForDiary(currentDefaultForDiaryMessageTypeId);
                    await messageTypeRepository.UpdateSinglePropertyAsync(previousDefaultDiaryMessageType, m => m.IsDefaultForDiary);
                }
            }

            // Every existing receiver row of this type is deleted inside the transaction, before
            // the subservice update runs.
            var receivers = messageTypeReceiverRepository.GetMany(e => e.MessageTypeId == editContract.Id);
            messageTypeReceiverRepository.DeleteRange(receivers);

            var updated = await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, false));

            await transactionScope.CommitAsync();
            await synchronizationSubservice.PublishStoredEvents();

            await messageTypesClientNotifier.Notify(new MessageTypeChangeEvent(global::Common.Enums.EntityEnums.ActionTypeEnum.Update, GetMessageTypeContract(updated)));

            return new OperationResultContract(true, string.Empty);
        }
    }

    /// <summary>
    /// Builds a new, unloaded MessageType rather than modifying a tracked one. Callers check for a
    /// value first, because .Value throws on null.
    /// </summary>
    private async Task<MessageType> GetMessageTypeToResetIsDefaultForDiary(Guid? currentDefaultForDiaryMessageTypeId)
    {
        string previousDefaultDiaryMessageTypeName = await messageTypeRepository.GetMany(m => m.Id == currentDefaultForDiaryMessageTypeId.Value).Select(m => m.Name).FirstOrDefaultAsync();

        MessageType previousDefaultDiaryMessageType = new MessageType
        {
            Id = currentDefaultForDiaryMessageTypeId.Value,
            Name = previousDefaultDiaryMessageTypeName,
            IsDefaultForDiary = false
        };
        return previousDefaultDiaryMessageType;
    }

    /// <inheritdoc />
    public async Task<List<MessageTypeContract>> GetAll()
    {
        // Deleted types are excluded and sorted by name in the database. Each contract then runs
        // its own receiver and role queries.
        return (await messageTypeRepository.GetMany(e => e.DeleteDate == null).OrderBy(x => x.Name).ToListAsync())
            .Select(m => GetMessageTypeContract(m)).ToList();
    }

    /// <inheritdoc />
    public MessageTypeContract GetSingle(Guid id)
    {
        // The not-found message factory receives the requested id. This lookup does not check
        // DeleteDate.
        var messageType = messageTypeRepository.GetSingleById(id, GetNotFoundMessage);

        return GetMessageTypeContract(messageType);
    }

    /// <inheritdoc />
    public MessageTypeFormContract GetEditForm(Guid id)
    {
        var messageType = messageTypeRepository.GetSingleById(id, GetNotFoundMessage);
        // The list of active roles is returned alongside the type so the form can offer role
        // choices.
        return new MessageTypeFormContract(GetMessageTypeContract(messageType), GetAllRoles());
    }

    /// <inheritdoc />
    public MessageTypeFormContract GetForm()
    {
        return new MessageTypeFormContract(GetAllRoles());
    }

    /// <inheritdoc />
    public async Task<Guid?> GetDefaultForDiary()
    {
        // Only non-deleted types count. The query has no ordering, so if several are flagged,
        // which id is returned is not fixed.
        return await messageTypeRepository.GetMany(m => m.IsDefaultForDiary && m.DeleteDate == null)
            .Select(m => (Guid?)m.Id)
            .FirstOrDefaultAsync();
    }

    /// <inheritdoc />
    public async Task<Guid?> GetDefaultForImport()
    {
        // The default import type is found by its constant name, and deleted types are not
        // excluded.
        return (await messageTypeRepository.GetFirstOrDefaultAsync(a => a.Name == Consts.DefaultName))?.Id;
    }

    private MessageTypeContract GetMessageTypeContract(MessageType messageType)
    {
        // Receivers whose role is deactivated are dropped, because only roles returned by
        // GetAllRoles are kept. For example, with receivers on roles R1 and R2 where R2 is
        // deactivated, only the R1 receiver remains.
        var receivers = messageTypeReceiverRepository.GetMany(e => e.MessageTypeId == messageType.Id).ToList();
        var roles = GetAllRoles();
        var existingReceivers = receivers.Where(x => roles.Any(r => r.Id == x.RoleId)).ToList();

        return new MessageTypeContract(messageType, existingReceivers, roles);
    }

    private List<Role> GetAllRoles()
    {
        // Deactivated roles are excluded, so both forms and contracts list only active roles.
        return roleRepository.GetMany(x => !x.Deactivated).ToList();
    }

    private string GetNotFoundMessage(Guid id)
    {
        return $"Message type with id of {id} could not be found";
    }

    /// <inheritdoc />
    public IQueryable<MessageType> CreateGetAllQuery()
    {
        // This base query includes soft-deleted types; callers add their own DeleteDate filter
        // where needed.
        return messageTypeRepository.GetAll().OrderBy(b => b.Name);
    }

    /// <inheritdoc />
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // The query is read-only, so AsNoTracking is applied. Only Id, ExternalId and Name are
        // selected, and Name becomes a one-element value list.
        IQueryable<MessageType> uniqueDataQuery = CreateGetAllQuery().AsNoTracking();

        var uniqueValuesQuery = await uniqueDataQuery
            .Select(x => new { x.Id, x.ExternalId, x.Name }).ToListAsync();

        return uniqueValuesQuery.Select(x => new UniqueValueContract(x.Id, x.ExternalId,
            new List<string> { x.Name })).ToList();
    }

    /// <inheritdoc />
    public async Task<IList<MessageTypeInputFormContract>> GetEntitesToExport(List<Guid> entityIds = null)
    {
        // Deleted types are excluded. A null or empty id list exports every remaining type, while
        // a non-empty list narrows the export to those ids.
        var query = CreateGetAllQuery().Where(s => s.DeleteDate == null);
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));

        return await query
            .Include(o => o.Receivers)
            .ThenInclude(o => o.Role)
            .Select(s => new MessageTypeInputFormContract(s))
            .ToListAsync();
    }
}
