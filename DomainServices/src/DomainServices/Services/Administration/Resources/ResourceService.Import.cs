/*
 * Imports a batch of resource contracts in two phases. First, each contract is checked by Validate
 * against lookup data loaded once beforehand: the resource types, live external ids and live
 * telemetry ids. The checks set the added and skipped counts and collect the translated client
 * messages. Then, inside one shared data context and one transaction, the contracts that passed
 * are stored through the synchronization subservice, and their devices and streams are created.
 * The transaction is committed before the stored events are published.
 */
using DevExpress.XtraPrinting;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Users;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Telemetry;
using DomainServices.Services.Telemetry;
using Common.Exceptions;
using Common;
using Common.Extensions;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Common.Entities.Abstractions;

namespace DomainServices.Services.Administration.Resources;

public partial class ResourceService : IResourceService,
    IImportableEntityService<AddEditResourceContract>,
    IUniqueEntityService,
    IAddableEntityService<AddEditResourceContract>,
    IEditableEntityService<AddEditResourceContract>,
    ISynchronizedAdministrativeEntityService<AddEditResourceContract, AddEditResourceContract, ListIdsContract>,
    IExportableEntityService<ResourceImportContract>,
    DomainModel.Interfaces.IImportableAdministrativeEntityService
{
    /// <summary>
    /// An empty list returns a result with zero counts and no messages.
    /// </summary>
    public async Task<ImportCxdfFileResultContract?> Import(List<AddEditResourceContract> contracts)
    {
        ImportCxdfFileResultContract resultContract = new()
        {
            TranslatedClientMessages = new List<TranslatedClientMessage>()
        };

        if (contracts.Any())
        {
            var contractsAbleToAdd = new List<AddEditResourceContract>();

            // The lookups are loaded once, before the loop, so Validate does not query the
            // database for each contract. Soft-deleted resources are excluded.
            var resourcesTypesForDeCompose = await resourceTypeRepository.GetAll().ToListAsync();
            // Only identical ExternalId/Id pairs are removed by Distinct, so live resources
            // sharing one ExternalId are grouped and the first id is kept for that ExternalId.
            var resourceExternalIdWithtenantMapping = (await resourceRepository.GetMany(f => f.DeleteDate == null && !string.IsNullOrEmpty(f.ExternalId))
            .Select(s => new { s.ExternalId, s.Id }).Distinct().ToListAsync())
            .GroupBy(x => x.ExternalId).ToDictionary(g => g.Key, g => g.First().Id);

            var resourceTelemetryIdMap = await resourceRepository.GetMany(f => f.DeleteDate == null && !string.IsNullOrEmpty(f.TelemetryId)).ToListAsync();

            foreach (var contract in contracts)
            {
                try
                {
                    // Added counts contracts that pass validation, not rows saved. For example,
                    // five contracts with two failing give Added 3 and Skipped 2. Exceptions other
                    // than ValidationErrorException escape before anything is written.
                    Validate(contract, resourcesTypesForDeCompose, resourceExternalIdWithtenantMapping, resourceTelemetryIdMap);
                    contractsAbleToAdd.Add(contract);
                    resultContract.Added++;
                }
                catch (ValidationErrorException e)
                {
                    // A validation exception whose Errors is null drops the contract without
                    // counting it as skipped and without adding a message.
                    if (e.Errors != null)
                    {
                        resultContract.Skipped++;
                        // Only messages that are TranslatedClientMessage instances are kept; other
                        // client messages are discarded.
                        resultContract.TranslatedClientMessages.AddRange(
                            e.Errors.Where(o => o.ClientMessage is TranslatedClientMessage)
                                .Select(o => (TranslatedClientMessage)o.ClientMessage));
                    }
                }
            }

            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();
            // Resources, devices and streams are all written inside this transaction. If any step
            // throws before CommitAsync, the transaction is not committed.
            await using var scope = dataContextProvider.CreateTransactionScope();

            var resources = await synchronizationSubservice.AddRange(contractsAbleToAdd, new SynchronizationCreationParams(null, false));

            // The dictionary is keyed by the new resource id, so each resource gets exactly one
            // device list.
            var resourceDevicesToAdds = new Dictionary<Guid, List<ResourceDeviceContract>>();

            // Saved resources come back in the order of their contracts, so each contract is paired
            // with its own resource by position, even where external ids repeat or are missing.
            foreach (var (addContractWithDevice, resource) in contractsAbleToAdd.Zip(resources).Where(s => s.First.Devices.Any()))
            {
                resourceDevicesToAdds.Add(resource.Id, addContractWithDevice.Devices);
            }

            // This call runs even when no contract carries devices, in which case it receives an
            // empty dictionary.
            await resourceDeviceModificationService.CreateResourceDevices(resourceDevicesToAdds);

            //streamy
            foreach (var (addContractWithStreamInformation, resource) in contractsAbleToAdd.Zip(resources).Where(s => s.First.StreamInformation is not null))
            {
                // Streams are upserted one at a time, in contract order, and only for contracts
                // that carry stream information.
                await resourceStreamService.UpsertResourceStream(resource.Id, addContractWithStreamInformation.StreamInformation!);
            }

            await scope.CommitAsync();

            // Events are published only after the commit. If publishing fails, the imported data
            // stays stored.
            await synchronizationSubservice.PublishStoredEvents();

            return resultContract;
        }

        return resultContract;
    }
}
