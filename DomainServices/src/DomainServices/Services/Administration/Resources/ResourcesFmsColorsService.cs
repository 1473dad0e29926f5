/*
 * Reads and saves the colour and active flag for each FMS resource status. Reading adds a default
 * entry for every status with no stored row, so callers get the full status list. Saving upserts
 * the given entries by status within one shared data context and transaction.
 */
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel;
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Resources;

public class ResourcesFmsColorsService:IResourcesFmsColorsService
{
    private readonly IRepository<ResourcesFmsColors> fmsColorRepo;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    
    public ResourcesFmsColorsService(IRepository<ResourcesFmsColors> fmsColorRepo, IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.fmsColorRepo = fmsColorRepo;
        this.dataContextProvider = dataContextProvider;
    }

    public async Task<List<ResourcesFmsColorsContract>> GetAllFmsColors()
    {
        var savedColors = await fmsColorRepo.GetAll().Select(x => new ResourcesFmsColorsContract(x)).ToListAsync();
        // Builds a default contract for each enum value that has no saved row. For example, if
        // only one status is stored, every other status gets a default entry, and the sort below
        // puts all of them in status order.
        var existingStates = Enum.GetValues(typeof(FMSResourceStatusEnum)).Cast<FMSResourceStatusEnum>().Where(x => savedColors.All(y => y.FmsStatus.Value != x)).Select(x => new ResourcesFmsColorsContract(x)).ToList();
        
        savedColors.AddRange(existingStates);
        return savedColors.OrderBy(x => x.FmsStatus.Value).ToList();
    }

    public async Task<AddOperationResultContract> AddOrUpdateFmsColors(List<ResourcesFmsColorsContract> contract)
    {
        // The shared scope makes the repository and the transaction use one context, so the save
        // below runs inside the transaction.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await using var transaction = dataContextProvider.CreateTransactionScope();
            // All rows are loaded, then filtered in memory to the statuses present in the request.
            var existingEntities = (await fmsColorRepo
                    .GetAll()
                    .ToListAsync())
                .Where(x => contract.Any(c => c.FmsStatus.Value == x.FmsStatus)).ToList();
 

            foreach (var resourcesFmsColorsContract in contract)
            {
                // Matching is by status alone, so an incoming entry whose status has no stored row
                // is added as a new row.
                var existingEntity =
                    existingEntities.FirstOrDefault(x => x.FmsStatus == resourcesFmsColorsContract.FmsStatus.Value);

                if (existingEntity == null)
                {
                    fmsColorRepo.Add(resourcesFmsColorsContract.GetEntity());
                    continue;
                }

                existingEntity.ColorHex = resourcesFmsColorsContract.ColorHex;
                existingEntity.IsActive = resourcesFmsColorsContract.IsActive;
                fmsColorRepo.Update(existingEntity);
            }

            // Adds and updates are written in one save and then committed together.
            await fmsColorRepo.SaveChangesAsync();

            await transaction.CommitAsync();

            return new AddOperationResultContract(default(Guid?), true, "");
        }
    }
}
