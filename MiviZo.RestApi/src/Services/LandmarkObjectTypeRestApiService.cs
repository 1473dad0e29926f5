/*
 * Exposes landmark object types over the REST API. Writes go through the domain type service as
 * form input contracts, while reads query the type repository directly and project into REST
 * contracts with localized names. Types that carry a SystemType are refused on update.
 */
using MiviZo.RestApi.Contracts.ObjectManagement;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Localization;
using DomainServices.Services.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace MiviZo.RestApi.Services
{
    public class LandmarkObjectTypeRestApiService : ILandmarkObjectTypeRestApiService
    {
        private readonly ILandmarkObjectTypeService landmarkObjectTypeService;
        private readonly IRepository<LandmarkObjectType> landmarkObjectTypeRepository;
        private readonly ILocalizationProvider localizationProvider;

        public LandmarkObjectTypeRestApiService(ILandmarkObjectTypeService landmarkObjectTypeService, IRepository<LandmarkObjectType> landmarkObjectTypeRepository, ILocalizationProvider localizationProvider)
        {
            this.landmarkObjectTypeService = landmarkObjectTypeService;
            this.landmarkObjectTypeRepository = landmarkObjectTypeRepository;
            this.localizationProvider = localizationProvider;
        }

        public async Task<AddOperationResultContract> Add(LandmarkObjectTypeRestApiContract contract)
        {
            // Only creation passes ExternalId and SystemType along; Update sends just Name and
            // SymbolId.
            return await ((IAddableEntityService<LandmarkObjectTypeFormInputContract>)landmarkObjectTypeService).Add(new LandmarkObjectTypeFormInputContract
            {
                Name = contract.Name,
                SymbolId = contract.SymbolId,
                ExternalId = contract.ExternalId,
                SystemType = contract.ObjectSystemType
            });
        }

        public async Task<OperationResultContract> Update(Guid id, LandmarkObjectTypeRestApiContract contract)
        {
            // The stored row is loaded first to see whether it is a system type. Such types are
            // refused with a failed result rather than an exception.
            var landmarkObjectType = await landmarkObjectTypeRepository.GetSingleByIdAsync(id);

            if (landmarkObjectType.SystemType.HasValue)
            {
                return new OperationResultContract(false, "You cannot change system landmark object types.");
            }
            return await ((IEditableEntityService<LandmarkObjectTypeFormInputContract>)landmarkObjectTypeService).Edit(new LandmarkObjectTypeFormInputContract
            {
                Id = id,
                Name = contract.Name,
                SymbolId = contract.SymbolId
            });
        }

        public async Task<List<LandmarkObjectTypeRestApiContract>> Get()
        {
            return await Get(x => true);
        }

        public async Task<LandmarkObjectTypeRestApiContract> Get(Guid id)
        {
            return (await Get(s => s.Id == id)).FirstOrDefault();
        }

        public async Task<LandmarkObjectTypeRestApiContract> GetByExternalId(string externalId)
        {
            // Only the first match is used, and the result is null when no type carries the
            // ExternalId.
            return (await Get(s => s.ExternalId == externalId)).FirstOrDefault();
        }

        public async Task<bool> IsExternalIdUnique(string externalId)
        {
            // Returns true only when no type row has this ExternalId.
            return !(await landmarkObjectTypeRepository.AnyAsync(s => s.ExternalId == externalId));
        }

        /// <summary>
        /// Name comes from GetName with the localization provider instead of a stored column. As a
        /// method call in the final projection, EF Core evaluates it for each row after reading.
        /// </summary>
        private async Task<List<LandmarkObjectTypeRestApiContract>> Get(Expression<Func<LandmarkObjectType, bool>> expression)
        {
            return await this.landmarkObjectTypeRepository.GetAll().Where(expression).Select(s => new LandmarkObjectTypeRestApiContract
            {
                Id = s.Id,
                ObjectSystemType = s.SystemType,
                Name = s.GetName(localizationProvider),
                ExternalId = s.ExternalId,
                SymbolId = s.SymbolId
            }).ToListAsync();
        }
    }
}
