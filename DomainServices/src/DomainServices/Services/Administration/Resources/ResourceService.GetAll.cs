/*
 * Builds the administrative resource list as a read-only query over resources. The query is
 * narrowed to the caller's administrative departments, optionally filtered by search text, then
 * paged and projected into contracts that carry their communication devices. Device descriptions
 * are looked up by monitoring id in the communication-device table, both for searching and for
 * display. After loading, resources that have a service type but no symbol get that service type's
 * default symbol, in memory only.
 */
using Common;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Synchronization.Administration;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Resources
{
    /// <summary>
    ///  Implementation of IResourceService
    /// </summary>
    public partial class ResourceService : IResourceService,
        IImportableEntityService<AddEditResourceContract>,
        IUniqueEntityService,
        IAddableEntityService<AddEditResourceContract>,
        IEditableEntityService<AddEditResourceContract>,
        ISynchronizedAdministrativeEntityService<AddEditResourceContract, AddEditResourceContract, ListIdsContract>,
        IExportableEntityService<ResourceImportContract>,
        IImportableAdministrativeEntityService
    {
        /// <summary>
        /// Returns a page of resources; the defaults skip 0 and take -1 return every visible
        /// resource, and any take of zero or below means no limit.
        /// </summary>
        public async Task<List<GetResourceContract>> GetAll(int skip = 0, int take = -1, string searchText = "")
        {
            var dbContext = dataContextProvider.Get();

            // No tracking is needed because the results are only projected into contracts and are
            // never saved through this context.
            IQueryable<Resource> resourcesQuery = CreateGetAllQuery(dbContext).AsNoTracking();
            // The department filter runs before search and paging, so offsets and page sizes count
            // only the resources the caller may see.
            resourcesQuery = await administrativeEntityService.ApplyAdministrativeDepartmentFilterAsync<Resource, ResourceAdministrativeDepartmentStation>(resourcesQuery);

            if (!string.IsNullOrWhiteSpace(searchText))
            {
                // These ids are collected first so that a device whose description matches lets
                // its resource match through the monitoring id; this step uses the untrimmed
                // search text.
                var matchingMonitoringIds = await dbContext.CommunicationDevices
                        .Where(cd => cd.Description.Contains(searchText))
                        .Select(cd => cd.MonitoringId)
                        .Distinct()
                        .ToListAsync();

                var search = searchText.Trim();
                // Resource fields and device ids are matched against the trimmed copy of the
                // search text.
                resourcesQuery = resourcesQuery.Where(x =>
                    x.Name.Contains(search) ||
                    x.RadioCall.Contains(search) ||
                    x.Station.Contains(search) ||
                    x.LicensePlate.Contains(search) ||
                    x.Email.Contains(search) ||
                    x.ExternalId.Contains(search) ||
                    x.TelemetryId.Contains(search) ||
                    x.ResourceDevices.Any(d => d.MonitoringId.Contains(search) || d.OPTA.Contains(search) || matchingMonitoringIds.Contains(d.MonitoringId)));
            }

            // Skip comes before Take, so skip 20 with take 10 yields the 21st to 30th filtered
            // resources.
            resourcesQuery = resourcesQuery.Skip(skip);

            if (take > 0)
                resourcesQuery = resourcesQuery.Take(take);

            // Each device's description comes from a subquery that matches trimmed monitoring ids;
            // the first match wins, and no match leaves the description null.
            List<GetResourceContract> resources = await resourcesQuery.Select(p => new GetResourceContract(p, p.Symbol, p.ResourceSpecialEquipment, p.RadioChannel)
            {
                CommunicationDevices = p.ResourceDevices.Select(rd => new ResourceDeviceContract()
                {
                    Id = rd.Id,
                    MonitoringId = rd.MonitoringId,
                    OPTA = rd.OPTA,
                    ResourceId = rd.ResourceId,
                    Description = dbContext.CommunicationDevices.Where(cd => cd.MonitoringId.Trim() == rd.MonitoringId.Trim()).Select(cd => cd.Description).FirstOrDefault()
                }).ToList(),
            }).ToListAsync();

            // Backfill Symbol if it's missing
            var resourcesMissingSymbols = resources.Where(r => r.Symbol == null && r.ServiceType != null);
            if (resourcesMissingSymbols.Any())
            {
                // The dictionary, keyed by service type, is fetched only when at least one
                // resource needs it.
                var defaultDict = await selectableSymbolService.GetDefaultResourceSymbolsDict(true);

                foreach (var resource in resources.Where(r => r.Symbol == null && r.ServiceType != null))
                {
                    var defaultResourceSymbol = defaultDict.GetValueOrDefault(resource.ServiceType!.Value);
                    // A service type with no default symbol, or whose default has no id, leaves
                    // Symbol null.
                    if (defaultResourceSymbol?.Id != null)
                    {
                        // The category is the first symbol category mapped to the resource's
                        // service type.
                        resource.Symbol = new SymbolContract()
                        {
                            Id = defaultResourceSymbol.Id.Value,
                            Category = selectableSymbolEnumMappingService.ResourceServices_To_SymbolCategory.GetValueOrDefault(resource.ServiceType!.Value).FirstOrDefault(),
                            Image = defaultResourceSymbol.Image
                        };
                    }
                }
            }

            return resources;
        }
    }
}
