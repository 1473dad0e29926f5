/*
 * Manages resource types: creating, editing, soft-deleting and restoring them, plus read models
 * for grids, forms, uniqueness checks and import/export. Add and Edit share one sequence inside a
 * transaction scope: they check uniqueness first, then persist through the synchronization
 * subservice, then reconcile the role links, then commit. Edit can also push symbol, service type
 * and crew counts onto the resources, group templates and personnel that reference the type.
 * Deletion sets DeleteDate rather than removing rows, and it is refused while any live resource
 * still uses a targeted type.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.Resources.ResourceType
{
    public class ResourceTypeService : IResourceTypeService
    {
        private readonly IRepository<DomainModel.Entitites.ResourceType> resourceTypeRepository;
        /// <summary>
        /// Performs the actual insert and update of resource types, and publishes the delete event,
        /// so Add and Edit never write the entity row themselves.
        /// </summary>
        private readonly IResourceTypeSynchronizationSubservice synchronizationSubservice;
        /// <summary>
        /// Supplies the transaction scope used by Add and Edit and the shared data-context scope
        /// used by Restore.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<Role> roleRepository;
        private readonly IRepository<RoleResourceType> roleResourceTypeRepository;
        private readonly IRepository<Resource> resourceRepository;
        private readonly IRepository<ResourceGroupTemplate> resourceGroupTemplateRepository;
        private readonly IRepository<Personnel> personnelRepository;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ISelectableSymbolService selectableSymbolService;

        public ResourceTypeService(IRepository<DomainModel.Entitites.ResourceType> resourceTypeRepository, IResourceTypeSynchronizationSubservice synchronizationSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<Role> roleRepository, IRepository<RoleResourceType> roleResourceTypeRepository, IRepository<Resource> resourceRepository,
            IRepository<ResourceGroupTemplate> resourceGroupTemplateRepository, IRepository<Personnel> personnelRepository, ILocalizationProvider localizationProvider, ISelectableSymbolService selectableSymbolService)
        {
            this.resourceTypeRepository = resourceTypeRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
            this.roleRepository = roleRepository;
            this.roleResourceTypeRepository = roleResourceTypeRepository;
            this.resourceRepository = resourceRepository;
            this.resourceGroupTemplateRepository = resourceGroupTemplateRepository;
            this.personnelRepository = personnelRepository;
            this.localizationProvider = localizationProvider;
            this.selectableSymbolService = selectableSymbolService;
        }

        /// <summary>
        /// If the uniqueness check throws, CommitAsync is never reached, so none of the writes
        /// below are committed by this method.
        /// </summary>
        public async Task<AddOperationResultContract> Add(FormResourceTypeInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams)
        {
            using var scope = dataContextProvider.CreateTransactionScope();

            // Scope All makes soft-deleted types count as duplicates too, and ExcludeId is null
            // because no row exists yet to exclude.
            await ValidateIsUniqueAsync(new IsResourceTypeUniqueInputContract(IsUniqueCheckScopeEnum.All, addContract.Type, addContract.ServiceType, null));

            var entity = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));

            // Has to run after the subservice call, because the new link rows need the Id of the
            // entity it returns.
            await UpdateRoleResourceTypes(addContract, entity);

            await scope.CommitAsync();

            return new AddOperationResultContract(entity.Id, true, "");
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            // Only live resources (DeleteDate null) block deletion, and one hit fails the whole
            // request; with ids {A, B} and one active resource of type B, neither A nor B is
            // deleted.
            if (await resourceRepository.AnyAsync(x => x.DeleteDate == null && x.ResourceTypeId.HasValue && deleteContract.Ids.Contains(x.ResourceTypeId.Value)))
            {
                return new OperationResultContract(success: false, message: "ResourceType_CannotDeleteUsedResourceType");
            }

            // Ids that match nothing are ignored, and types that are already deleted are not
            // filtered out, so they get a new DeleteDate.
            var entities = await resourceTypeRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToListAsync();
            if (entities.Any())
            {
                dateDeleted = dateDeleted ?? DateTime.UtcNow;
                // Select mutates the tracked entities in place, so every deleted type gets the
                // same timestamp.
                entities = entities.Select(x => { x.DeleteDate = dateDeleted; return x; }).ToList();

                await resourceTypeRepository.UpdateRangeAsync(entities);

                // The event carries the original id list, including ids that matched no entity,
                // and the SiteId comes from the first loaded entity only.
                await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, entities.First().SiteId);

                return new OperationResultContract();
            }

            // Reached when none of the ids exist; the caller gets a failure with an empty message.
            return new OperationResultContract(success: false, message: "");
        }

        /// <summary>
        /// Clears DeleteDate on a single type; unlike DeleteMany, no synchronization event is
        /// published here.
        /// </summary>
        public async Task<OperationResultContract> Restore(Guid id)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                var entity = await resourceTypeRepository.GetSingleByIdAsync(id);
                entity.DeleteDate = null;
                // Writes only the DeleteDate column and leaves the other properties of the row
                // untouched.
                await resourceTypeRepository.UpdateSinglePropertyAsync(entity, x => x.DeleteDate);

                return new OperationResultContract(success: true);
            }
        }

        /// <summary>
        /// Counts soft-deleted types as existing, because there is no DeleteDate filter.
        /// </summary>
        public bool Any(Guid id)
        {
            return resourceTypeRepository.Any(x => x.Id == id);
        }

        public async Task<OperationResultContract> Edit(FormResourceTypeInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            await using var scope = dataContextProvider.CreateTransactionScope();

            // Passing the edited Id as ExcludeId keeps the record from being reported as a
            // duplicate of itself.
            await ValidateIsUniqueAsync(new IsResourceTypeUniqueInputContract(IsUniqueCheckScopeEnum.All, editContract.Type, editContract.ServiceType, editContract.Id));

            var dbResourceType = await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

            await UpdateRoleResourceTypes(editContract, dbResourceType);

            // When neither propagation flag is set, only the type and its role links change.
            if (!editContract.UpdateConnectedEntities && !editContract.UpdateConnectedEntitiesCrowSize)
            {
                await scope.CommitAsync();
                return new OperationResultContract(success: true);
            }

            // Loads every resource that references the type, including soft-deleted ones, and
            // saves each one with its own UpdateAsync call.
            var connectedResources = await resourceRepository.GetMany(x => x.ResourceTypeId == editContract.Id).ToListAsync();
            foreach (var resource in connectedResources)
            {
                // Copies the type's Required counts into each resource's Nominal counts; with only
                // this flag set, templates and personnel below stay untouched.
                if (editContract.UpdateConnectedEntitiesCrowSize)
                {
                    resource.NominalStaffCount = editContract.RequiredStaffCount;
                    resource.NominalGroupLeaderCount = editContract.RequiredGroupLeaderCount;
                    resource.NominalResourceLeaderCount = editContract.RequiredResourceLeaderCount;
                }

                if (editContract.UpdateConnectedEntities)
                {
                    resource.SymbolId = editContract.SymbolId;
                    resource.ServiceType = editContract.ServiceType;
                }

                await resourceRepository.UpdateAsync(resource);
            }

            // Group templates and personnel receive only the symbol, not the service type or the
            // counts.
            if (editContract.UpdateConnectedEntities)
            {
                var connectedResourceGroupTemplates = await resourceGroupTemplateRepository.GetMany(x => x.ResourceTypeId == editContract.Id).ToListAsync();
                foreach (var resourceGroupTemplate in connectedResourceGroupTemplates)
                {
                    resourceGroupTemplate.SymbolId = editContract.SymbolId;
                    await resourceGroupTemplateRepository.UpdateAsync(resourceGroupTemplate);
                }

                var personnel = await personnelRepository.GetMany(x => x.ResourceTypeId == editContract.Id).ToListAsync();
                foreach (var person in personnel)
                {
                    person.SymbolId = editContract.SymbolId;
                    await personnelRepository.UpdateAsync(person);
                }
            }

            await scope.CommitAsync();

            return new OperationResultContract(success: true);
        }

        public async Task<List<ResourceTypeGridContract>> GetAllAsync()
        {
            // Leaves out deleted types and the Other service type, and orders by service type and
            // then by type name.
            var resourceTypes = await resourceTypeRepository.GetMany(x => !x.DeleteDate.HasValue && x.ServiceType != ResourceServicesEnum.Other)
                .Include(x => x.Symbol).OrderBy(x => x.ServiceType).ThenBy(x => x.Type)
                .Select(resourceType => new ResourceTypeGridContract(resourceType))
                .ToListAsync();

            // Default symbols are fetched only if at least one type lacks its own symbol, so one
            // lookup serves all such rows.
            if (resourceTypes.Any(rt => !rt.SymbolId.HasValue))
            {
                var defaultSymbols = await selectableSymbolService.GetDefaultResourceSymbolsDict(includeImage: true);

                foreach (var resourceType in resourceTypes.Where(rt => !rt.SymbolId.HasValue))
                {
                    // When no default exists for a service type, GetValueOrDefault yields null,
                    // and SymbolId and SymbolImage stay empty.
                    var defaultSymbol = defaultSymbols.GetValueOrDefault(resourceType.ServiceType);
                    resourceType.SymbolId = defaultSymbol?.Id;
                    resourceType.SymbolImage = defaultSymbol?.Image;
                }
            }

            return resourceTypes;
        }

        public async Task<IsResourceTypeUniqueContract> IsUniqueAsync(IsResourceTypeUniqueInputContract inputContract)
        {
            // Only the input is trimmed; stored Type values are compared exactly as they are
            // saved.
            var type = inputContract.Type.Trim();

            IQueryable<DomainModel.Entitites.ResourceType> query = resourceTypeRepository.GetMany(x => x.Type == type && x.ServiceType == inputContract.ServiceType);

            if (inputContract.ExcludeId.HasValue)
            {
                query = query.Where(x => x.Id != inputContract.ExcludeId);
            }

            // With Scope All the default branch adds no DeleteDate filter, so matches among both
            // active and deleted rows are reported.
            switch (inputContract.Scope)
            {
                case IsUniqueCheckScopeEnum.OnlyActive:
                    query = query.Where(x => !x.DeleteDate.HasValue);
                    break;
                case IsUniqueCheckScopeEnum.OnlyDeleted:
                    query = query.Where(x => x.DeleteDate.HasValue);
                    break;
                default: break;
            }

            // Returns the first clashing row, with IsDeleted telling the caller whether that
            // duplicate is soft-deleted.
            var result = await query.Select(x => new IsResourceTypeUniqueContract()
            {
                DuplicateId = x.Id,
                IsDeleted = x.DeleteDate != null,
                IsUnique = false,
            }).FirstOrDefaultAsync();

            // No match produces IsUnique true with no DuplicateId.
            return result ?? new IsResourceTypeUniqueContract() { IsUnique = true };
        }

        private async System.Threading.Tasks.Task ValidateIsUniqueAsync(IsResourceTypeUniqueInputContract inputContract)
        {
            if (!(await IsUniqueAsync(inputContract)).IsUnique)
            {
                // The error is tied to the Type member, and the message receives the untrimmed
                // Type plus the localized name of the service type.
                throw new global::Common.Exceptions.ValidationErrorException(new ValidationError()
                {
                    MemberName = nameof(inputContract.Type),
                    ClientMessage = new TranslatedClientMessage("ResourceType_TypeAndServiceTypeAlreadyExistsInfo", new Dictionary<string, string>() { { nameof(inputContract.Type), inputContract.Type }, { nameof(inputContract.ServiceType), localizationProvider.GetLocalizedValue(inputContract.ServiceType.GetTranslationKey()) } }),
                });
            }
        }

        public async Task<ResourceTypeGridContract> GetByTypeNameAndServiceType(string typeName, ResourceServicesEnum? serviceType)
        {
            // A null serviceType matches any service type; deleted types are not excluded, and the
            // first match is returned.
            var rt = await resourceTypeRepository.GetMany(s => s.Type == typeName && (serviceType == null || s.ServiceType == serviceType)).FirstOrDefaultAsync();

            return rt != null ? new ResourceTypeGridContract(rt) : null;
        }

        public async Task<Guid?> GetDefaultForImport()
        {
            // Looks up the type named Consts.DefaultName, whether or not it is deleted, and
            // returns null when none exists.
            return (await resourceTypeRepository.GetFirstOrDefaultAsync(a => a.Type == Consts.DefaultName))?.Id;
        }

        public async Task<ResourceTypeFormContract> GetForm()
        {
            // Offers only roles whose Functions value equals ResourceRole exactly.
            var roles = await roleRepository.GetMany(r => r.Functions == RoleFunctionEnum.ResourceRole)
                .Select(x => new ResourceTypeRoleContract
                {
                    Id = x.Id,
                    Name = x.Name,
                    ShortDescription = x.ShortDescription,
                }).ToListAsync();

            return new ResourceTypeFormContract(roles);
        }

        public async Task<ResourceTypeFormContract> GetEditForm(Guid id)
        {
            var form = await GetForm();
            // Eager-loads RoleResourceTypes so that the grid contract can carry the currently
            // linked roles.
            form.ResourceType = new ResourceTypeGridContract(await resourceTypeRepository.GetSingleByIdAsync(id, nameof(DomainModel.Entitites.ResourceType.RoleResourceTypes)));
            // Counts any referencing resource, deleted or not, whereas DeleteMany blocks only on
            // live ones.
            form.IsUsed = await resourceRepository.AnyAsync(x => x.ResourceTypeId == id);

            return form;
        }

        public async Task<Guid?> GetIdByNameAsync(string name)
        {
            return (await resourceTypeRepository.GetFirstOrDefaultAsync(u => u.Type == name))?.Id;
        }

        /// <summary>
        /// Reconciles the link rows with the selection: existing {R1, R2} and selected {R2, R3}
        /// adds R3 and deletes R1.
        /// </summary>
        private async Task UpdateRoleResourceTypes(FormResourceTypeInputContract inputContract, DomainModel.Entitites.ResourceType dbResourceType)
        {
            var existingRoles = await roleResourceTypeRepository.GetMany(r => r.ResourceTypeId == dbResourceType.Id).ToListAsync();
            var existingRoleIds = existingRoles.Select(x => x.RoleId);

            // A null SelectedRoleIds leaves every link unchanged, while an empty list removes them
            // all.
            if (inputContract.SelectedRoleIds != null)
            {
                // A duplicated id in SelectedRoleIds produces one new link row for each
                // occurrence.
                var roleResourceTypesToAdd = inputContract.SelectedRoleIds.Where(x => !existingRoleIds.Contains(x)).Select(x => new RoleResourceType { ResourceTypeId = dbResourceType.Id, RoleId = x });
                var roleResourceTypesToDelete = existingRoles.Where(x => !inputContract.SelectedRoleIds.Contains(x.RoleId));

                if (roleResourceTypesToAdd.Any())
                {
                    await roleResourceTypeRepository.AddRangeAsync(roleResourceTypesToAdd);
                }

                if (roleResourceTypesToDelete?.Any() ?? false)
                {
                    await roleResourceTypeRepository.DeleteRangeAsync(roleResourceTypesToDelete);
                }
            }
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // Includes deleted types and reads without tracking, since the data is only projected.
            var values = await resourceTypeRepository.GetAll().AsNoTracking()
                                         .Select(x => new { x.Id, x.ExternalId, x.Type, x.ServiceType })
                                         .ToListAsync();

            // Each value is keyed by the type name plus the name of its service-type enum value.
            return values.Select(x => new UniqueValueContract(x.Id, x.ExternalId, new List<string> { x.Type, x.ServiceType.ToString() })).ToList();
        }

        public async Task<IList<ResourceTypeImportContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            // Exports only non-deleted types; a null or empty entityIds list exports all of them,
            // and the Symbol is included for the contract.
            var query = resourceTypeRepository.GetAll().Where(x => x.DeleteDate == null);

            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            return await query.Include(o => o.Symbol).Select(s => new ResourceTypeImportContract(s)).ToListAsync();
        }
    }
}
