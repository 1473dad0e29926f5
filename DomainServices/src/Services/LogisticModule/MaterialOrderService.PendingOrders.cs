/*
 * Lists the ordered materials of one predefined material in a given state that have a positive
 * delivered quantity and belong to an organogram area, and maps them to contracts with the most
 * recently modified first.
 */
using Contracts.LogisticModule;
using DomainModel.Entitites;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;

namespace Services.LogisticModule
{
    public partial class MaterialOrderService : IMaterialOrderService
    {
        public async Task<List<GetMaterialOrderContract>> GetPendingOrders(Guid organogramAreaId, Guid predefinedMaterialId, MaterialOrderState state)
        {
            // An order matches the area through either its own area id or its material request's
            // area id, so it counts once even if both match.
            var orderedMaterials = await orderedMaterialsRepository.GetAll()
                .Include(x => x.PredefinedMaterial).ThenInclude(x => x.StockItems)
                .Include(x => x.LandmarkObject)
                .Include(x => x.MaterialRequest)
                .Where(o =>
                    (o.MaterialRequest.OrganogramAreaId == organogramAreaId
                    || o.OrganogramAreaId == organogramAreaId)
                    && o.PredefinedMaterialId == predefinedMaterialId
                    && o.State == state
                    && o.DeliveredQuantity > 0
                )
                .OrderByDescending(x => x.DateModified)
                .AsNoTracking()
                .ToListAsync();

            // The mapping keeps the query's date order and uses the landmark object loaded by the
            // Include above.
            return orderedMaterials.Select(o => new GetMaterialOrderContract(o, o.LandmarkObject)).ToList();
        }
    }
}
