/*
 * Manages message subtypes by delegating creation and editing to a synchronization subservice and
 * sending reads, deletes and export queries straight to the repositories. Add and Edit open a
 * shared data context scope around the subservice call and pass the caller's optional sync params
 * along with a fixed true flag. DeleteMany removes the matching subtypes and publishes a delete
 * event only when at least one was loaded. Several read methods start from CreateGetAllQuery,
 * which orders subtypes by name. GetAll pairs the subtypes with a filtered list of message types
 * for a grid.
 */
using System.Linq.Expressions;
using Common;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.MessageSubTypes;

public class MessageSubTypeService : IMessageSubTypeService
{
    private readonly IRepository<MessageSubType> messageSubTypeRepository;
    private readonly IRepository<MessageType> messageTypeRepository;
    private readonly IMessageSubTypeSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public MessageSubTypeService(IRepository<MessageSubType> messageSubTypeRepository,
        IRepository<MessageType> messageTypeRepository,
        IMessageSubTypeSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.messageSubTypeRepository = messageSubTypeRepository;
        this.messageTypeRepository = messageTypeRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }

    public async Task<AddOperationResultContract> Add(MessageSubTypeFormInputContract addContract,
        SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        // The scope is opened before the subservice call and disposed only after the result
        // contract is built, so the whole Add runs inside it.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var messageSubType = await synchronizationSubservice.Add(addContract,
                new SynchronizationCreationParams(syncedEntityParams, true));

            return new AddOperationResultContract(messageSubType.Id);
        }
    }
    
    public async Task<Guid?> GetIdByNameAsync(string name)
    {
        // Matches on exact Name equality and returns null when no subtype has that name.
        var entity = await messageSubTypeRepository.GetFirstOrDefaultAsync(u => u.Name == name);
        return entity?.Id;
    }
    
    /// <summary>
    /// Вернуть идентификатор значения по умолчанию для импорта
    /// </summary>
    public async Task<Guid?> GetDefaultForImport()
    {
        // Returns null when no subtype carries Consts.DefaultName, so callers must handle a
        // missing default.
        var entity =
            await messageSubTypeRepository.GetFirstOrDefaultAsync(a => a.Name == Consts.DefaultName);
        
        return entity?.Id;
    }

    public bool Any(Guid id)
    {
        return messageSubTypeRepository.Any(x => x.Id == id);
    }

    public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
    {
        // Ids with no matching entity are ignored: requesting {A, B} when only A exists loads and
        // deletes just A.
        var messageSubTypes = await messageSubTypeRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToListAsync();

        await messageSubTypeRepository.DeleteRangeAsync(messageSubTypes);

        // The event gets the whole request contract, including ids that were not found, the site
        // id of the first loaded entity, and the current UTC time when dateDeleted is null.
        if (messageSubTypes.Any())
        {
            await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow,
                messageSubTypes.First().SiteId);
        }

        // Success is reported even when no id matched and nothing was deleted.
        return new OperationResultContract(true);
    }

    public async Task<OperationResultContract> Edit(MessageSubTypeFormInputContract editContract,
        SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        // As in Add, the subservice update runs inside the shared scope, which is disposed after
        // the call returns.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

            return new OperationResultContract(true);
        }
    }

    public async Task<GridMessageSubTypeContract> GetAll()
    {
        // The MessageType navigation is included by its string name, the rows are sorted by
        // subtype name, and each row is projected to a contract.
        var messageSubTypes =   await messageSubTypeRepository.GetAll("MessageType")
            .OrderBy(x => x.Name)
            .Select(p => new GetMessageSubTypeContract(p))
            .ToListAsync();
        
        var messageTypeContracts = GetMessageTypeContract();
        return new GridMessageSubTypeContract{MessageSubTypes  = messageSubTypes, MessageTypes = messageTypeContracts};
    }

    private List<MessageTypeContract> GetMessageTypeContract()
    {
        // Only message types that are not soft-deleted and whose TransportWay is not Dorbevex (9) are offered
        // alongside the subtypes.
        return messageTypeRepository.GetAll().Where(x => x.DeleteDate == null && x.TransportWay != MessageTransportWayEnum.Dorbevex).Select(x => new MessageTypeContract()
        {
            Value = x.Id,
            Name = x.Name
        }).ToList();
    }
    
    public IQueryable<MessageSubType> CreateGetAllQuery()
    {
        // Returns a query that has not run yet, so callers can add filters, includes or
        // projections before it executes.
        return messageSubTypeRepository.GetAll().OrderBy(b => b.Name);
    }
    
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var query = CreateGetAllQuery();

        // Only Id and Name are selected, and each row becomes a contract whose value list holds
        // just that one name.
        var query1 = query.AsNoTracking().Select(x => new { x.Id, x.Name});

        var symbols = await query1.ToListAsync();
        
        return symbols
            .Select(x => new UniqueValueContract(x.Id, new List<string> {x.Name}))
            .ToList();
    }

    public async Task<IList<MessageSubTypeImportContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        var symbolsQuery = CreateGetAllQuery();

        var entites = await symbolsQuery
            .Include(o => o.MessageType)
            .Where(s => s.DeleteDate == null)
            .Where(s => entityIds == null || !entityIds.Any() || entityIds.Contains(s.Id))
            .Select(s => new MessageSubTypeImportContract(s))
            .ToListAsync();

        return entites;
    }
}
