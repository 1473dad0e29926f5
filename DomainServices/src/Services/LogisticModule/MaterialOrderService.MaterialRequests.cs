/*
 * Builds one page of material requests that have at least one ordered material at the given
 * landmark object, with each returned request carrying only that object's ordered materials. The
 * query is built in stages: related data is included, requests are filtered by landmark and
 * ordered by the contract's sort options, then optional state, search, material and priority
 * filters are added. The total is counted before the page is cut and mapped to contracts.
 */
#region Usings
using System;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.Attributes.OrderableProps;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using DomainModel.Entitites;
using Enums;
using Enums.EntityEnums;
using Enums.PagedSort;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;
using PredefinedMaterialException = Exceptions.PredefinedMaterialException;
#endregion

namespace Services.LogisticModule
{
    public partial class MaterialOrderService : IMaterialOrderService
    {
        public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>>
            GetMaterialRequests(Guid landmarkObjectId, SortMaterialRequestContract contract)
        {
            // The projection pairs each request with only its ordered materials at this landmark.
            // Every later filter on OrderedMaterials therefore sees only those materials, not the
            // request's materials at other landmarks. The sort is applied before the projection
            // because it works on the request entity's own properties.
            var query =
                materialRequestRepository
                    .GetAll()
                    .Include(x => x.Priority)
                    .Include(x => x.OrganogramArea)
                    .Include(x => x.RequesterRole)
                    .Include(x => x.DepartmentStation)
                    .Include(x => x.Documents)
                    .Include(x => x.OrderedMaterials)
                    .ThenInclude(x => x.PredefinedMaterial)
                    .ThenInclude(x => x.StockItems)
                    .Include(x => x.OrderedMaterials)
                    .ThenInclude(x => x.LandmarkObject)
                    .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId == landmarkObjectId))
                    .ApplyOrderingFromAttribute(contract.OrderBy, contract.OrderDirection)
                    .Select(x => new {
                        Request = x,
                        OrderedMaterials = x.OrderedMaterials.Where(om => om.LandmarkObjectId == landmarkObjectId).ToList()
                    })
                    .AsNoTracking();
            
            // Each listed subscription value keeps requests that have at least one of this
            // landmark's materials in the matching order state. Any other value falls through the
            // switch and leaves the query unfiltered by state.
            switch (contract.State)
            {
                case LogisticsHubOrderSubscription.Reserved:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Reserved));
                    break;
                case LogisticsHubOrderSubscription.Transport:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Transport));
                    break;
                case LogisticsHubOrderSubscription.Completed:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Completed));
                    break;
                case LogisticsHubOrderSubscription.OnReturn:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.OnReturn));
                    break;
                case LogisticsHubOrderSubscription.Returned:
                    query = query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Returned));
                    break;
            }
            
            if (!string.IsNullOrEmpty(contract.SearchText))
            {
                // The text is trimmed and lowercased, and each column is lowercased before the
                // Contains check, so the match ignores case. A request matches if any one of the
                // material names, address, requester or city contains the text.
                var searchText = contract.SearchText.Trim().ToLower();
                query = query.Where(x => x.OrderedMaterials.Any(om => om.PredefinedMaterial.Name.ToLower().Contains(searchText)) ||
                                         x.Request.DeliveryAddress.ToLower().Contains(searchText) ||
                                         x.Request.RequestedBy.ToLower().Contains(searchText) ||
                                         x.Request.DeliveryCity.ToLower().Contains(searchText));
            }

            // An empty list means no material filter is applied. Otherwise a request is kept if
            // any of its materials at this landmark uses one of the given predefined materials.
            if (contract.MaterialIds.Count != 0)
            {
                query = query.Where(x => x.OrderedMaterials.Any(om => contract.MaterialIds.Contains(om.PredefinedMaterialId)));
            }

            if (contract.PriorityIds.Count != 0)
            {
                // Requests without a priority are dropped whenever a priority filter is given.
                query = query.Where(x => x.Request.PriorityId != null && 
                                         contract.PriorityIds.Contains(x.Request.PriorityId.Value));
            }
            
            // The count runs on the fully filtered query before Skip and Take, so TotalCount is
            // the number of all matches rather than the size of this page.
            var count = await query.CountAsync();

            // Paging applies to whole requests, not materials. For example, Skip 20 and Take 10
            // returns requests 21 to 30, each with all of its landmark-specific materials.
            var data = await query
                .Skip(contract.Skip)
                .Take(contract.Take)
                .Select(x => new MaterialRequestContract(x.Request)
                {
                    RequestedMaterials = x.OrderedMaterials.Select
                        (om => (MaterialsRequestContract)new GetMaterialOrderContract(om, om.LandmarkObject)).ToList()
                })
                .ToListAsync();

            return new PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>(contract)
            {
                Items = data,
                TotalCount = count
            };
        }
    }
}
