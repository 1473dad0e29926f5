/*
 * Creates, edits, deletes and reads landmark objects, and keeps their card reports,
 * synchronization events and client notifications in step with each write. Adds build an entity
 * from the input contract using the site's landmark settings, fill in a department station when
 * none was given, apply synchronization parameters, save, then refresh the card, publish a create
 * event and notify clients. Edits go through EditInternal, which follows the same save, card,
 * publish, notify order with an update event. Edits and deletes are gated by the share service's
 * access level unless the caller passes synchronization parameters or a delete date. The remaining
 * methods project stored objects into contracts for forms, exports, name and ObjectId checks, and
 * uniqueness lists.
 */
using Common.Database;
using Common.Enums.EntityEnums;
using Contracts.ObjectManagement;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Reports.Internal.Subservices;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Linq.Expressions;
using Common;

namespace DomainServices.Services.ObjectManagement;

/// <summary>
/// Holds no state of its own besides the injected services, and re-reads LandmarkObjectSettings
/// from the site settings provider on every call that needs them.
/// </summary>
public class LandmarkObjectDataService(
    IRepository<LandmarkObject> landmarkObjectRepository,
    IRepository<LandmarkObjectType> landmarkObjectTypeRepository,
    ISiteSettingsProvider siteSettingsProvider,
    ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice,
    IEntityPropertiesSetterService entityPropertiesSetterService,
    ILocalizationProvider localizationProvider,
    ILandmarkObjectCardReportSubservice landmarkObjectCardReportSubservice,
    ILandmarkObjectNotificationService landmarkObjectNotificationService,
    ILandmarkObjectShareService shareService,
    IObjectCategoryService objectCategoryService,
    IDatabaseOperationsSqlProvider databaseOperationsSqlProvider,
    IDataContextProvider<DataEntitiesContext> dataContextProvider)
    : ILandmarkObjectDataService
{
    public async Task<AddOperationResultContract> Add(LandmarkObjectInputContract contract, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        var landmarkObjectAddEditContract = contract;

        // The settings are read before the entity exists because GetEntity needs them to build it.
        var landmarkObjectSettings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);

        var landmarkObject = landmarkObjectAddEditContract.GetEntity(landmarkObjectSettings);
        // The share service writes the department station onto the entity, and the value is copied
        // back to the contract so the published create event carries the same station that was
        // stored.
        if (contract.DepartmentStationId.HasValue == false)
        {
            shareService.FillDepartmentStationId(landmarkObject);
            contract.DepartmentStationId = landmarkObject.DepartmentStationId;
        }

        // The returned object replaces the local reference, so whatever ApplySynchronizationParams
        // returns is what gets saved.
        landmarkObject = entityPropertiesSetterService.ApplySynchronizationParams(landmarkObject, syncedEntityParams);

        var landmarkId = await landmarkObjectRepository.AddAsync(landmarkObject);

        // The card can only be built once the repository has produced the new id.
        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(landmarkId);

        // The id is written onto the contract before publishing so the create event's contract
        // identifies the saved object.
        contract.Id = landmarkId;
        await landmarkObjectSynchronizationSubservice.PublishCreateBaseDataEvent(contract, landmarkObject.Id, landmarkObject.DateCreated, landmarkObject.SiteId);
        await landmarkObjectNotificationService.SendNotificationToClients(landmarkObject.Id, ActionTypeEnum.Add);
        return new AddOperationResultContract(landmarkId);
    }

    /// <summary>
    /// An existing object is looked up by Id when it is set and not Guid.Empty; only otherwise is
    /// ExternalId tried. If an Id is given but not found, ExternalId is not consulted and the
    /// contract falls through to the add path. For example, Id = Guid.Empty with ExternalId "A1"
    /// searches by ExternalId.
    /// </summary>
    public async Task<AddOperationResultContract> AddUpdate(LandmarkObjectInputContract contract, bool updateOnlyNonNullFields = false)
    {
        LandmarkObject? existingLandmarkObject = null;
        if (contract.Id != null && contract.Id != Guid.Empty)
        {
            existingLandmarkObject = await landmarkObjectRepository.GetSingleByIdAsync(contract.Id.Value);
        }
        else if (string.IsNullOrWhiteSpace(contract.ExternalId) == false)
        {
            existingLandmarkObject = await landmarkObjectRepository.GetFirstOrDefaultAsync(x => x.ExternalId == contract.ExternalId);
        }

        if (existingLandmarkObject != null)
        {
            contract.Id = existingLandmarkObject.Id;

            // Only None and Read are rejected here; every other access level may edit. The failure
            // result carries a null id.
            var access = await shareService.GetAccessLevel(contract.Id.Value);
            if (access == EShareAccessType.None || access == EShareAccessType.Read)
            {
                return new AddOperationResultContract(null, false, "You do not have access to edit this object.");
            }

            // When the caller leaves the type empty, the stored type is copied in so EditInternal
            // receives a real type id instead of Guid.Empty.
            if (contract.LandmarkObjectTypeId == Guid.Empty && existingLandmarkObject.LandmarkObjectTypeId != Guid.Empty)
            {
                contract.LandmarkObjectTypeId = existingLandmarkObject.LandmarkObjectTypeId;
            }

            // The already loaded entity is passed on so EditInternal does not query it again; no
            // synchronization parameters are applied on this path.
            var operationResult = await this.EditInternal(contract, updateOnlyNonNullFields, null, existingLandmarkObject);
            return new AddOperationResultContract(contract.Id, operationResult.Success, operationResult.Message);
        }

        // A new object cannot be created without a type, so an empty type id ends the call before
        // anything is saved.
        if (contract.LandmarkObjectTypeId == Guid.Empty)
        {
            return new AddOperationResultContract(null, false, "Please specify ObjectType or LandmarkObjectTypeId");
        }

        return await this.Add(contract);
    }

    /// <summary>
    /// Returns every object whose type is in typeIds, with no DeleteDate filter, so deleted objects
    /// are included. The category comes through the type navigation inside the projection.
    /// </summary>
    public async Task<List<GetLandmarkObjectTypesContract>> GetAllLandmarkObjectsWithType(List<Guid> typeIds)
    {
        var query = landmarkObjectRepository.GetAll()
           .Where(q => typeIds.Any(p => p == q.LandmarkObjectTypeId))
           .Select(q => new GetLandmarkObjectTypesContract
           {
               Id = q.Id,
               Name = q.Name,
               LandmarkObjectTypeId = q.LandmarkObjectTypeId,
               LandmarkObjectCategoryId = q.LandmarkObjectType.CategoryId,
            });

        return await query.ToListAsync();
    }

    /// <summary>
    /// Only objects found in the database are changed; contract ids with no match are ignored. If
    /// the same id appears more than once, the first contract's type wins. The method returns true
    /// whenever the update completes.
    /// </summary>
    public async Task<bool> ReassignTypes(List<ReassignLandmarkObjectTypesContract> contracts)
    {
        var landmarkObjectIds = contracts.Select(p => p.Id).ToList();

        var landmarkObjects = await landmarkObjectRepository.GetAll().Where(q => landmarkObjectIds.Contains(q.Id))
            .ToListAsync();

        foreach (var landmarkObject in landmarkObjects)
        {
            var newType = contracts.Where(q => q.Id == landmarkObject.Id)
                .Select(q => q.LandmarkObjectTypeId)
                .FirstOrDefault();
            landmarkObject.LandmarkObjectTypeId = newType;
        }

        await landmarkObjectRepository.UpdateRangeAsync(landmarkObjects);

        return true;
    }

    /// <summary>
    /// All entities are built first and saved with one AddRangeAsync call; card creation, event
    /// publishing and notification then run one object at a time. The returned ids are those
    /// produced by AddRangeAsync.
    /// </summary>
    public async Task<List<Guid>> AddRange(List<LandmarkObjectInputContract> landmarkObjectAddEditContracts, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        var landmarkObjectsToAdd = new List<LandmarkObject>();

        var settings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);
        foreach (var landmarkObjectAddEditContract in landmarkObjectAddEditContracts)
        {
            var entity = landmarkObjectAddEditContract.GetEntity(settings);
            if (landmarkObjectAddEditContract.DepartmentStationId.HasValue == false)
            {
                shareService.FillDepartmentStationId(entity);
                landmarkObjectAddEditContract.DepartmentStationId = entity.DepartmentStationId;
            }

            entity = entityPropertiesSetterService.ApplySynchronizationParams(entity, syncedEntityParams);
            landmarkObjectsToAdd.Add(entity);
        }

        var landmarkIds = await landmarkObjectRepository.AddRangeAsync(landmarkObjectsToAdd);

        foreach (var landmarkObject in landmarkObjectsToAdd)
        {
            // Each saved entity is matched back to its input contract by Name to supply the
            // contract for its create event.
            var landmarkObjectAddEditContract = landmarkObjectAddEditContracts.FirstOrDefault(s => s.Name == landmarkObject.Name);

            await landmarkObjectCardReportSubservice.CreateOrUpdateCard(landmarkObject.Id);

            await landmarkObjectSynchronizationSubservice.PublishCreateBaseDataEvent(
              landmarkObjectAddEditContract,
              landmarkObject.Id,
              landmarkObject.DateCreated,
              landmarkObject.SiteId);

            await landmarkObjectNotificationService.SendNotificationToClients(landmarkObject.Id, ActionTypeEnum.Add);
        }

        return landmarkIds.ToList();
    }

    public async Task<OperationResultContract> Edit(LandmarkObjectInputContract landmarkObjectAddEditContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        // A null Id throws ArgumentNullException before any access check or database read.
        ArgumentNullException.ThrowIfNull(landmarkObjectAddEditContract.Id);

        var access = await shareService.GetAccessLevel(landmarkObjectAddEditContract.Id.Value);
        // Calls that carry synchronization parameters skip the access check, so None or Read only
        // blocks ordinary user edits.
        if ((access == EShareAccessType.None || access == EShareAccessType.Read) && syncedEntityParams == null)
        {
            return new OperationResultContract(false, "You do not have access to edit this object.");
        }

        return await this.EditInternal(landmarkObjectAddEditContract, syncedEntityParams: syncedEntityParams);
    }

    /// <summary>
    /// Passing a delete date skips the access check the same way synchronization parameters do in
    /// Edit.
    /// </summary>
    public async Task<OperationResultContract> Delete(Guid id, DateTime? deleteDate = null)
    {
        var access = await shareService.GetAccessLevel(id);
        if ((access == EShareAccessType.None || access == EShareAccessType.Read) && deleteDate is null)
        {
            return new OperationResultContract(false, "You do not have access to edit this object.");
        }

        // The context, a shared scope and a transaction are opened before the raw SQL runs, so the
        // delete executes inside the transaction and is committed by it.
        var context = dataContextProvider.Get();
        using var scope = dataContextProvider.CreateSharedDataContextScope();
        await using var transaction = dataContextProvider.CreateTransactionScope();


        try
        {
            // The SQL text comes from the provider and receives the object's id as the @id
            // parameter.
            var sql = databaseOperationsSqlProvider.GetDeleteLandmarkObjectSql();

            var rows = await context.Database.ExecuteSqlRawAsync(sql
                , context.GetParameter("@id", id));

            // Committing before notifying means clients and the synchronization event are only
            // told about a delete that has been stored.
            await transaction.CommitAsync();

            await landmarkObjectNotificationService.SendNotificationToClients(id, ActionTypeEnum.Delete);
            // The delete event is stamped with the current UTC time and Guid.Empty as its site id.
            await landmarkObjectSynchronizationSubservice.PublishDeleteBaseDataEvent(id, DateTime.UtcNow, Guid.Empty);
        }
        catch (Exception exception)
        {
            // Rollback failures are swallowed so the wrapped exception that follows still carries
            // the original error as its inner exception.
            try
            {
                await transaction.RollbackAsync();
            }
            catch { }

            throw new System.Exception("Error deleting landmark object for id: " + string.Join(", ", id), exception);
        }

        return new OperationResultContract();
    }

    /// <summary>
    /// The type and its category are loaded with the object because the form shows the type name,
    /// category name and system type.
    /// </summary>
    public async Task<LandmarkObjectBaseDataFormContract> GetEditForm(Guid id)
    {
        var landmarkObject = await landmarkObjectRepository
            .GetSingleByIdAsync(id, "LandmarkObjectType", "LandmarkObjectType.Category");

        var settings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);

        var form = await GetForm(settings);

        form.Data = new LandmarkObjectEditContract
        {
            Id = landmarkObject.Id,
            LandmarkObjectType = new ObjectCategoryTreeContract { Name = landmarkObject.LandmarkObjectType.GetName(localizationProvider), Id = landmarkObject.LandmarkObjectTypeId },
            Abbreviation = landmarkObject.Abbreviation,
            City = landmarkObject.City,
            LandmarkObjectCategory = landmarkObject.LandmarkObjectType?.DeleteDate == null ? landmarkObject?.LandmarkObjectType?.Category?.Name : null,
            Email = landmarkObject.Email,
            Fax = landmarkObject.Fax,
            DepartmentStationId = landmarkObject.DepartmentStationId,
            LandmarkObjectTypeId = landmarkObject.LandmarkObjectTypeId,
            MapLatitude = landmarkObject.MapLatitude,
            MapLongitude = landmarkObject.MapLongitude,
            MapAddress = landmarkObject.MapAddress,
            Name = landmarkObject.Name,
            ObjectId = landmarkObject.GetObjectId(settings.AreObjectIdsAutoGenerated),
            OperatingFileNumber = landmarkObject.OperatingFileNumber,
            Phone = landmarkObject.Phone,
            PostCode = landmarkObject.PostCode,
            StreetAndNumberOrPoi = landmarkObject.StreetAndNumberOrPoi,
            SymbolId = landmarkObject.SymbolId,
            SystemType = landmarkObject?.LandmarkObjectType?.SystemType,
            DocumentArchiveFileId = landmarkObject.DocumentArchiveFileId,
            DocumentArchiveFileCategory = landmarkObject.DocumentArchiveFileCategory,
            Status = landmarkObject.Status,
            Notes = landmarkObject.Notes
        };

        // The form is editable only with Full access; Read, None and any other level make it
        // read-only.
        form.IsReadOnly = (await shareService.GetAccessLevel(id)) != EShareAccessType.Full;
        return form;
    }

    /// <summary>
    /// Builds the empty form used for creating an object, with no Data set.
    /// </summary>
    public async Task<LandmarkObjectBaseDataFormContract> GetForm()
    {
        var settings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);
        return await GetForm(settings);
    }

    public async Task<List<LandmarkObjectTypeContract>> GetLandmarkObjectTypes()
    {
        // Only types without a DeleteDate are listed, with names localized through the
        // localization provider.
        var types = await landmarkObjectTypeRepository.GetAll()
            .Where(q => q.DeleteDate == null)
            .Select(x => new LandmarkObjectTypeContract
            {
                Id = x.Id,
                Name = x.GetName(localizationProvider),
                SystemType = x.SystemType,
            })
            .ToListAsync();

        return types;
    }

    /// <summary>
    /// The name is trimmed before comparing, deleted objects are ignored, and excludeId lets an
    /// edit skip the object being edited. With excludeId null, no object is excluded.
    /// </summary>
    public async Task<bool> DoesNameExist(string? name, Guid? excludeId)
    {
        return await landmarkObjectRepository.AnyAsync(b =>
            b.Name == name.Trim()
            && b.Id != excludeId
            && b.DeleteDate == null);
    }

    public async Task<List<string>> GetLandmarkObjectNames()
    {
        // Lists names of objects that are not deleted and have a name.
        return await landmarkObjectRepository.GetMany(b => b.DeleteDate == null && b.Name != null)
            .Select(s => s.Name).ToListAsync();
    }

    /// <summary>
    /// Same rule as DoesNameExist, applied to ObjectId.
    /// </summary>
    public async Task<bool> DoesObjectIdExists(string? objectId, Guid? excludeId)
    {
        return await landmarkObjectRepository.AnyAsync(b =>
            b.ObjectId == objectId.Trim()
            && b.Id != excludeId
            && b.DeleteDate == null);
    }

    /// <summary>
    /// Only Id, ExternalId and Name of objects that are not deleted are read, without change
    /// tracking; the contracts are then built in memory with Name as the single unique value.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var landmarkObjectQuery = landmarkObjectRepository.GetAll()
            .Where(x => x.DeleteDate == null)
            .AsNoTracking();

        var existingData = await landmarkObjectQuery.Select(x => new
        {
            x.Id,
            x.ExternalId,
            x.Name,
        }).ToListAsync();

        return existingData
            .Select(x => new UniqueValueContract(
                x.Id,
                x.ExternalId,
                new List<string>
                {
                    x.Name
                }))
            .ToList();
    }

    private async Task<LandmarkObjectBaseDataFormContract> GetForm(LandmarkObjectSettings settings)
    {
        var form = new LandmarkObjectBaseDataFormContract();
        // The status list is built from LandmarkObjectStatusEnum, and the category tree comes from
        // the object category service.
        form.ObjectStatuses = EnumHelper.GetEnumContractList<LandmarkObjectStatusEnum>();

        form.AreObjectIdsAutoGenerated = settings.AreObjectIdsAutoGenerated;
        form.LandmarkObjectCategoryTree = await objectCategoryService.GetCategoryTree();

        return form;
    }

    /// <summary>
    /// Captures the type's system type as it stands on the stored entity, so it must be called
    /// before FillEntity changes the object.
    /// </summary>
    private LandmarkObjectNotificationValidationContract GetNotificationValidationContract(LandmarkObject dbEntity)
    {
        return new LandmarkObjectNotificationValidationContract
        {
            PrevoiusSystemType = dbEntity.LandmarkObjectType?.SystemType
        };
    }

    /// <summary>
    /// Selects objects that are not deleted and whose type has the given system type. The id filter
    /// applies only to a non-empty list, so null or an empty list exports every such object.
    /// </summary>
    public async Task<IList<LandmarkObjectInputContract>> GetEntitesToExport(SystemLandmarkObjectTypeEnum objectTypeEnum, List<Guid>? exportEntityIds = null)
    {
        var query = landmarkObjectRepository.GetMany(x => x.LandmarkObjectType!.SystemType == objectTypeEnum
        && x.DeleteDate == null);

        if (exportEntityIds != null && exportEntityIds.Any())
        {
            query = query.Where(s => exportEntityIds.Contains(s.Id));
        }

        return await query.Select(s => new LandmarkObjectInputContract(s)).ToListAsync();
    }

    private async Task<OperationResultContract> EditInternal(LandmarkObjectInputContract landmarkObjectAddEditContract, bool updateOnlyNonNullFields = false, SynchronizedEntityModificationParams? syncedEntityParams = null, LandmarkObject? existingLandmarkObject = null)
    {
        // The contract's Id must be set when no entity is passed in, since it is used to load one.
        existingLandmarkObject = existingLandmarkObject ?? await landmarkObjectRepository.GetSingleByIdAsync(landmarkObjectAddEditContract.Id!.Value);
        existingLandmarkObject = entityPropertiesSetterService.ApplySynchronizationParams(existingLandmarkObject, syncedEntityParams);
        // The notification contract is taken before FillEntity so it holds the type's system type
        // from before the edit.
        var validationContract = GetNotificationValidationContract(existingLandmarkObject);

        var landmarkObjectSettings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);
        // updateOnlyNonNullFields is passed through to FillEntity, which applies the contract onto
        // the loaded entity.
        landmarkObjectAddEditContract.FillEntity(existingLandmarkObject, landmarkObjectSettings, updateOnlyNonNullFields);

        await landmarkObjectRepository.UpdateAsync(existingLandmarkObject);

        await landmarkObjectCardReportSubservice.CreateOrUpdateCard(landmarkObjectAddEditContract.Id.Value);

        // The update event uses DateModified as it stands on the entity after UpdateAsync.
        await landmarkObjectSynchronizationSubservice.PublishUpdateBaseDataEvent(
            landmarkObjectAddEditContract,
            existingLandmarkObject.Id,
            existingLandmarkObject.DateModified,
            existingLandmarkObject.SiteId);

        await landmarkObjectNotificationService.SendNotificationToClients(existingLandmarkObject.Id, ActionTypeEnum.Update, validationContract);

        return new OperationResultContract();
    }
}
