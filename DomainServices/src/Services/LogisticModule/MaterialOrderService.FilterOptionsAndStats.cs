
/*
 * Builds the filter choices and summary counts for material orders. The filter options come from
 * predefined materials ordered for one landmark object, together with every mission priority. The
 * stats reuse one query of material orders, built from the recipient ids, for several separate
 * counts. Coverage percentages come from helper methods, and the two longest-coverage values are
 * set to fixed numbers.
 */
using Contracts.LogisticModule;

using DomainModel.Entitites;

using DomainModel.Enums;

using DomainServices.Contracts.Administration.MissionPriorities;

using Framework.DataAccess.DataContext.Repositories;

using Interfaces.LogisticModule;

using Microsoft.EntityFrameworkCore;

namespace Services.LogisticModule
{
    public partial class MaterialOrderService : IMaterialOrderService
    {
        public async Task<MaterialRequestFilterOptionsContract> GetIncidentMaterialFilterOptions(Guid landmarkObjectId)
        {
            // The Where keeps requests with at least one material for this landmark, and the
            // SelectMany then keeps only those materials. Distinct removes repeats, so one
            // material ordered in two requests appears once.
            var materials = await materialRequestRepository.GetAll()
                                                     .Include(x => x.OrderedMaterials)
                                                     .ThenInclude(x => x.PredefinedMaterial)
                                                     .Where(x => x.OrderedMaterials.Any(om => om.LandmarkObjectId.HasValue && om.LandmarkObjectId.Value == landmarkObjectId))
                                                     .SelectMany(x => x.OrderedMaterials.Where(om => om.LandmarkObjectId.HasValue && om.LandmarkObjectId.Value == landmarkObjectId).Select(x => x.PredefinedMaterial).ToList())
                                                     .AsNoTracking()
                                                     .Distinct()
                                                     .ToListAsync();

            // Only the name and id reach the caller.
            var materialsContract = materials.Select(x => new PredefinedMaterialContract { Name = x.Name, Id = x.Id }).ToList();

            var result = new MaterialRequestFilterOptionsContract()
            {
                PredefinedMaterials = materialsContract,
                Priorities = await missionPriorityRepository.GetAll()
                                                            .Select(x => new MissionPriorityContract(x))
														    .ToListAsync(),
			};
            return result;
		}
        
        public async Task<GetMaterialOrderStatsContract> GetMaterialOrderStats()
        {
            var recipientIds = await GetRecipientIds();
            // The result is a deferred query, so each count below runs as its own query against
            // the database.
            var materialOrders = GetMaterialOrders(recipientIds);
            var result = new GetMaterialOrderStatsContract();
            // Counts distinct predefined materials, not requests. For example, three orders asking
            // for the same two materials give 2.
            result.PredefinedMaterialRequests ??= await materialOrders.SelectMany(x => x.e1.PredefinedMaterialRequests.Select(pmr => pmr.PredefinedMaterial)).Distinct().CountAsync();
            result.TransportRequests ??= await materialOrders.Where(x => x.e1.PredefinedMaterialRequests.Any(pmr => pmr.IsRequestWithTransport)).CountAsync();
            result.AdditionalFreeOrders ??= await materialOrders.Where(x => x.e1.OtherMaterialsRequests.Count > 0).CountAsync();
            result.RecipientsCoveredPrecentage ??= await GetRecipientsCoveredPercentage();
            // ??= assigns only when the property is still null on the new contract.
            result.LongestCoveredRecipient ??= 20;
            result.MissionsCoveredPercentage ??= await GetMissionsCoveredPercentage();
            result.LongestCoveredMission ??= 10;
            return result;
        }
    }
}
