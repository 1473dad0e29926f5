/*
 * Exposes the damage records of one organogram area over the REST API, translating between the
 * REST contract and the damage domain service. Writes go through the damages service. Reads and
 * the uniqueness check query the Damage repository directly, always filtered by area and
 * optionally by id or external id, and map rows with GetContractFromModel.
 */
using MiviZo.RestApi.Contracts.OrganogramArea;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Damages;
using DomainServices.Interfaces.Mission;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using System.Linq.Expressions;

namespace MiviZo.RestApi.Services
{
    public class DamageRestApiService : IDamageRestApiService
    {
        private readonly IRepository<Damage> damageRepository;
        private readonly IDamagesService damageService;

        public DamageRestApiService(IRepository<Damage> damageRepository, IDamagesService damageService)
        {
            this.damageRepository = damageRepository;
            this.damageService = damageService;
        }

        public async Task<DomainServices.Contracts.Common.AddOperationResultContract> Add(DamageRestApiContract contract, Guid organogramAreaId)
        {
            var result = await damageService.AddDamage(new AddDamageContract
            {
                OrganogramAreaId = organogramAreaId,
                Count = contract.Count,
                MapAddress =  contract.MapAddress,
                MapLatitude = contract.MapLatitude,
                MapLongitude = contract.MapLongitude,
                SymbolId = contract.SymbolId,
                ExternalId = contract.ExternalId
            });

            // The result carries the id assigned by the domain service.
            return new AddOperationResultContract(result.Id, true);
        }

        public async Task<List<DamageRestApiContract>> Get(Guid organogramAreaId)
        {
            return await GetOrganogramForRestApi(organogramAreaId);
        }

        /// <summary>
        /// SingleOrDefault returns null when no damage with that id exists in the area, and throws
        /// if more than one row matches.
        /// </summary>
        public async Task<DamageRestApiContract> Get(Guid id, Guid organogramAreaId)
        {
            return (await GetOrganogramForRestApi(organogramAreaId, id)).SingleOrDefault();
        }

        public async Task<DamageRestApiContract> GetByExternalId(string externalId, Guid organogramAreaId)
        {
            // Several damages in the area sharing the same external id make SingleOrDefault throw.
            // IsExternalIdUnique checks for such a clash.
            return (await GetOrganogramForRestApi(organogramAreaId, externalId:externalId)).SingleOrDefault();
        }

        public async Task<DomainServices.Contracts.Common.OperationResultContract> Update(DamageRestApiContract contract, Guid id, Guid organogramAreaId)
        {
            // ExternalId is not copied into the update contract, while Id is passed both as an
            // argument and inside the contract.
            var result = await damageService.UpdateDamage(id, new AddDamageContract
            {
                Id = id,
                OrganogramAreaId = organogramAreaId,
                Count = contract.Count,
                MapAddress = contract.MapAddress,
                MapLatitude = contract.MapLatitude,
                MapLongitude = contract.MapLongitude,
                SymbolId = contract.SymbolId 
            });

            return new DomainServices.Contracts.Common.OperationResultContract
            {
                Success = result.Success
            };
        }

        /// <summary>
        /// Filters always start from the area, so an id or external id belonging to another area
        /// never matches. A null or empty external id adds no filter. The final Select calls a C#
        /// method, which EF Core evaluates on the client after fetching the rows.
        /// </summary>
        public async Task<List<DamageRestApiContract>> GetOrganogramForRestApi(Guid organogramAreaId, Guid? id = default, string? externalId = null)
        {
            var query = damageRepository.GetMany(r => r.AreaId == organogramAreaId);

            if (id.HasValue) query = query.Where(r => r.Id == id);
            if (!string.IsNullOrEmpty(externalId)) query = query.Where(r => r.ExternalId == externalId);

            return await query.Select(s => GetContractFromModel(s)).ToListAsync();
        }

        /// <summary>
        /// SymbolId is cast from a nullable value, so a damage without a symbol throws
        /// InvalidOperationException during mapping.
        /// </summary>
        public static DamageRestApiContract GetContractFromModel(Damage damage)
        {
            var contract = new DamageRestApiContract
            {
                Id = damage.Id,
                Count = damage.Count,
                OrganogramAreaId = damage.AreaId,
                ExternalId = damage.ExternalId,
                MapAddress = damage.MapAddress,
                MapLatitude = damage.MapLatitude,
                MapLongitude = damage.MapLongitude,
                SymbolId = (Guid)damage.SymbolId
            };

            return contract;
        }

        public async Task<bool> IsExternalIdUnique(string externalId, Guid organogramAreaId)
        {
            // Uniqueness is checked per area: external id "X" already used in area A still counts
            // as unique for area B.
            return !(await damageRepository.AnyAsync(o => o.ExternalId == externalId && o.AreaId == organogramAreaId));
        }
    }
}
