/*
 * Reads material requests that have ordered materials tied to one landmark object, for state
 * statistics and for sorted or filtered listings. Both methods first keep only requests with at
 * least one ordered material for that landmark, and keep only those materials, read without change
 * tracking. The stats method counts requests per material state. The listing method also filters
 * by a subscription bit mask, then sorts or filters according to the runtime type of the contract.
 */
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;

using DomainModel.Entitites;

using Enums;
using Enums.PagedSort;

using Framework.DataAccess.DataContext.Repositories;

using Interfaces.LogisticModule;

using Microsoft.EntityFrameworkCore;

using System.Linq.Expressions;
using DomainServices.Contracts.Mission.Organogram;
using Enums.EntityEnums;

namespace Services.LogisticModule
{
    public partial class MaterialOrderService : IMaterialOrderService
    {
        public async Task<GetMaterialOrderStatsContract> GetOrderStatsAsync(Guid landmarkObjectId)
        {
            var query = materialRequestRepository.GetAll()
                .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != default && om.LandmarkObjectId.Value == landmarkObjectId))
                .Select(x => new
                {
                    Request = x,
                    OrderedMaterials = x.OrderedMaterials.Where(om => om.LandmarkObjectId != default && om.LandmarkObjectId.Value == landmarkObjectId).ToList()
                })
                .AsNoTracking();

            // Each count runs as its own database query. A request whose materials are in several
            // states is counted under each of them, so the state counts can add up to more than
            // TotalCount.
            return new GetMaterialOrderStatsContract
            {
                TotalCount = await query.CountAsync(),
                Reserved = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Reserved)).CountAsync(),
                Transport = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Transport)).CountAsync(),
                Completed = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Completed)).CountAsync(),
                OnReturn = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.OnReturn)).CountAsync(),
                Returned = await query.Where(x => x.OrderedMaterials.Any(om => om.State == MaterialOrderState.Returned)).CountAsync()
            };
        }

        public async Task<PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>> GetPagedOrdersAsync(Guid landmarkObjectId, PagedOrderSortContract contract)
        {
            var preQuery = materialRequestRepository.GetAll()
              .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId != default && om.LandmarkObjectId.Value == landmarkObjectId))
              .Select(x => new
              {
                  Request = x,
                  OrderedMaterials = x.OrderedMaterials.Where(om => om.LandmarkObjectId != default && om.LandmarkObjectId.Value == landmarkObjectId).ToList()
              })
              .AsNoTracking();
            // A state with numeric value n maps to flag 1 << (n - 1). For example, value 3 becomes
            // 4, so the request is kept only if Subscriptions has that bit set.
            var query = preQuery
               .Where(x => x.OrderedMaterials.Any(om => (contract.Subscriptions & (LogisticsHubOrderSubscription)(1 << ((int)om.State - 1))) != 0))
               .Select(x => new MaterialRequestContract
               {
                   Request = x.Request,
                   OrderedMaterials = x.OrderedMaterials
               });

            // A sort contract is sorted in the database before loading. A filter contract is
            // filtered in the database and then sorted in memory. Any other type throws.
            var list = contract switch
            {
                SortContract<MaterialRequestOrderOptions> sortContract =>
                        await query.SortingBy(sortContract.Sort).ToListAsync(),

                FilterContract<MaterialRequestOrderOptions> filterContract =>
                      (await query.FilteringBy(filterContract.Filter).ToListAsync()).Sort(filterContract.Sort),

                _ => throw new Exception("Contract: mismatch contract with requested parameters")
            };

            // The whole matched list is passed in, since no skip or take happens in this method.
            return new PagedContract<MaterialRequestContract, MaterialRequestOrderOptions>(list);
        }
    }
}
