/*
 * Adapts the symbol builder service to the synchronized administrative entity interface, so that
 * synchronization can add, edit, list and delete symbol definitions. Add and Edit both copy any
 * synchronization parameters onto the contract and then call the same add-or-update method of the
 * service. Either one treats a result without an Id as a failure. Unique values are read straight
 * from the repository, while deletion goes through the service.
 */
using MiviZo.SymbolBuilder.Entities;
using Common.Extensions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Services.Synchronization.Handlers;

namespace Services.Synchronization.Handlers;

public class SyncSymbolDefinitionService(
    MiviZo.SymbolBuilder.Services.ISymbolBuilderService service,
    IRepository<SymbolDefinition> repository)
    : ISynchronizedAdministrativeEntityService<
            MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract,
            MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract,
            ListIdsContract>, 
        ISyncSymbolDefinitionService
{
    public async Task<AddOperationResultContract> Add(
        MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract addContract,
        SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        var resId = Guid.Empty;
        ApplySyncParams(addContract,syncedEntityParams );
        var res = await service.AddUpdateSymbolDefinition(addContract);

        // A null result and a result whose Id is null both end in a failure with an empty message;
        // otherwise the Id returned by the service is the one reported.
        if (res?.Id is not {} id)
            return AddOperationResultContract.ResFail("");
        resId = id;

        return AddOperationResultContract.ResSuccess(resId);
    }

    /// <summary>
    /// Generic over the parameter type so that Add and Edit can share it. A creation object sets
    /// both Id and DateCreated, and a modification object writes its DateModified into DateCreated.
    /// Null, or any other type, leaves the contract unchanged.
    /// </summary>
    private static void ApplySyncParams<TParams>(
        MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract addContract,
        TParams syncedEntityParams)
    {
        if(syncedEntityParams is null)
            return;
        switch (syncedEntityParams)
        {
            case SynchronizedEntityCreationParams paramsC:
                addContract.Id = paramsC.Id;
                addContract.DateCreated = paramsC.DateCreated;
                break;
            case SynchronizedEntityModificationParams paramsM:
                addContract.DateCreated = paramsM.DateModified;
                break;
        }
    }

    public async Task<OperationResultContract> Edit(
        MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract editContract,
        SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        ApplySyncParams(editContract,syncedEntityParams );
        var res = await service.AddUpdateSymbolDefinition(editContract);
        // Success carries no Id here, unlike Add, and only a missing result or Id counts as
        // failure.
        if (res?.Id is null)
            return OperationResultContract.ResFail("");
        return OperationResultContract.ResSuccess("");
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Each definition yields its Id and an empty list of values, so the unique value carries
        // only the Id.
        return await repository.GetAll()
            .Select(x => new UniqueValueContract(x.Id, new List<string>() { Capacity = 0}))
            .ToListAsync();
    }
    
    public async Task<OperationResultContract> DeleteMany(ListIdsContract contract,  DateTime? dateDeleted = null)
    {
        var res = await service.DeleteSymbolDefinitions(contract.Ids);
        // Only a false result from the service is reported as a failure.
        if(res == false)
            return OperationResultContract.ResFail("");
        return OperationResultContract.ResSuccess("");
    }
}
