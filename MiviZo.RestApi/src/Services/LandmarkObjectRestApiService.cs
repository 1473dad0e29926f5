/*
 * Passes REST contracts for landmark objects to the domain data service and reads them back
 * straight from the repository. Each write method (AddUpdate, Add, Update) first calls
 * ValidateAndGetInputContract. That method checks that ObjectId is unique against other rows,
 * resolves the landmark object type id and copies the fields into a LandmarkObjectInputContract,
 * which the data service then stores. Each read builds a filter expression and hands it to
 * GetList, which projects the matching entities inside the query. The uniqueness check reads
 * contract.Id, so each write method sets that Id before validation.
 */
using MiviZo.RestApi.Contracts.ObjectManagement;
using MiviZo.RestApi.FilterModels;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.ObjectManagement;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace MiviZo.RestApi.Services
{
    public class LandmarkObjectRestApiService : ILandmarkObjectRestApiService
    {
        private readonly ILandmarkObjectDataService landmarkObjectDataService;
        private readonly IRepository<LandmarkObject> landmarkObjectRepository;
        private readonly IRepository<LandmarkObjectType> landmarkObjectTypeRepository;

        public LandmarkObjectRestApiService(ILandmarkObjectDataService landmarkObjectDataService, IRepository<LandmarkObject> landmarkObjectRepository, IRepository<LandmarkObjectType> landmarkObjectTypeRepository)
        {
            this.landmarkObjectDataService = landmarkObjectDataService;
            this.landmarkObjectRepository = landmarkObjectRepository;
            this.landmarkObjectTypeRepository = landmarkObjectTypeRepository;
        }

        /// <summary>
        /// This is an upsert keyed by Id or ExternalId. The data service receives the caller's
        /// original Id together with ExternalId and decides there whether to add or update.
        /// </summary>
        public async Task<AddOperationResultContract> AddUpdate(LandmarkObjectRestApiContract contract, bool updateOnlyNonNullFields = false)
        {
            if (contract.Id == Guid.Empty && string.IsNullOrWhiteSpace(contract.ExternalId))
            {
                return new AddOperationResultContract(default(Guid?), false, "Either Id or ExternalId must be provided.");
            }

            var contractId = contract.Id;
            // When only ExternalId is given, this looks up the Id of the row that carries it, so
            // the ObjectId check below skips that row. If no row has it, FirstOrDefaultAsync
            // yields Guid.Empty and every row takes part in the check.
            if (contract.Id == Guid.Empty)
            {
                contract.Id = await landmarkObjectRepository.GetAll().Where(s => s.ExternalId == contract.ExternalId).Select(s => s.Id).FirstOrDefaultAsync();
            }
            // The object type is optional on this path. With neither ObjectSystemType nor
            // LandmarkObjectTypeId set, no exception is thrown and the resolved type id is
            // Guid.Empty.
            var inputContract = await ValidateAndGetInputContract(contract, false);
            // The looked-up Id served only the validation. Restoring the caller's value means a
            // request that gave only ExternalId reaches the data service with Id still Guid.Empty.
            contract.Id = contractId;
            inputContract.ExternalId = contract.ExternalId;
            inputContract.Id = contract.Id;
            // Example: an ObjectId of "" becomes null when updateOnlyNonNullFields is false. When
            // it is true, the "" is passed on unchanged.
            inputContract.ObjectId = string.IsNullOrWhiteSpace(contract.ObjectId) && !updateOnlyNonNullFields ? null : contract.ObjectId;

            return await landmarkObjectDataService.AddUpdate(inputContract, updateOnlyNonNullFields);
        }

        public async Task<AddOperationResultContract> Add(LandmarkObjectRestApiContract contract)
        {
            // Here the object type is required, and Id and ExternalId are left unset, since the
            // input contract built by validation carries neither.
            var inputContract = await ValidateAndGetInputContract(contract);
            return await ((IAddableEntityService<LandmarkObjectInputContract>)landmarkObjectDataService).Add(inputContract);
        }

        /// <summary>
        /// The route id overrides any Id in the body, and the ObjectId uniqueness check
        /// compares against this route id.
        /// </summary>
        public async Task<OperationResultContract> Update(Guid id, LandmarkObjectRestApiContract contract)
        {
            contract.Id = id;
            var inputContract = await ValidateAndGetInputContract(contract);
            // The input contract built by validation has no Id, so the route id is copied onto it
            // before Edit is called.
            inputContract.Id = id;
            return await ((IEditableEntityService<LandmarkObjectInputContract>)landmarkObjectDataService).Edit(inputContract);
        }

        /// <summary>
        /// A null filterModel matches every row, including rows that have a DeleteDate. Any
        /// non-null filter also limits the result to rows whose DeleteDate is null, and each other
        /// criterion applies only when its value is set. Example: { Name = " Gate " } matches rows
        /// with Name == "Gate" that are not deleted.
        /// </summary>
        public async Task<List<LandmarkObjectRestApiContract>> Get(LandmarkObjectFilterModel filterModel)
        {
            Expression<Func<LandmarkObject, bool>> filter = x =>
                (filterModel == null || !filterModel.SystemType.HasValue || (int?)x.LandmarkObjectType.SystemType == (int?)filterModel.SystemType) &&
                (filterModel == null || string.IsNullOrWhiteSpace(filterModel.ExternalId) || x.ExternalId == filterModel.ExternalId.Trim()) &&
                (filterModel == null || string.IsNullOrWhiteSpace(filterModel.Name) || x.Name == filterModel.Name.Trim()) &&
                (filterModel == null || x.DeleteDate == null);

            return await GetList(filter);
        }

        public async Task<LandmarkObjectRestApiContract> Get(Guid id)
        {
            // No DeleteDate filter applies here, so deleted rows can be returned. The result is
            // null when no row has the id.
            return (await GetList(s => s.Id == id)).FirstOrDefault();
        }

        public async Task<LandmarkObjectRestApiContract> GetByExternalId(string externalId)
        {
            // When several rows share the ExternalId, only the first one the query returns is
            // used. Deleted rows are included.
            return (await GetList(s => s.ExternalId == externalId)).FirstOrDefault();
        }

        public async Task<bool> IsExternalIdUnique(string externalId)
        {
            return !(await landmarkObjectRepository.AnyAsync(s => s.ExternalId == externalId));
        }

        /// <summary>
        /// The projection runs inside the query, so only the listed columns are read.
        /// ObjectSystemType is taken through the LandmarkObjectType navigation, and the entity's
        /// Status is exposed as ObjectStatus.
        /// </summary>
        private async Task<List<LandmarkObjectRestApiContract>> GetList(Expression<Func<LandmarkObject, bool>> expression)
        {
            return await this.landmarkObjectRepository.GetAll().Where(expression).Select(s => new LandmarkObjectRestApiContract
            {
                Id = s.Id,
                Abbreviation = s.Abbreviation,
                City = s.City,
                Email = s.Email,
                Fax = s.Fax,
                LandmarkObjectTypeId = s.LandmarkObjectTypeId,
                MapLatitude = s.MapLatitude,
                MapLongitude = s.MapLongitude,
                MapAddress = s.MapAddress,
                Name = s.Name,
                ObjectId = s.ObjectId,
                OperatingFileNumber = s.OperatingFileNumber,
                Phone = s.Phone,
                PostCode = s.PostCode,
                StreetAndNumberOrPoi = s.StreetAndNumberOrPoi,
                ObjectStatus = s.Status,
                Notes = s.Notes,
                ExternalId = s.ExternalId,
                ObjectSystemType = s.LandmarkObjectType.SystemType
            }).ToListAsync();
        }

        /// <summary>
        /// Throws when another row already holds the same ObjectId. A null ObjectId skips the
        /// check, and the row whose Id equals contract.Id is excluded, so an object never clashes
        /// with itself.
        /// </summary>
        private async Task ValidateLandMarkObject(LandmarkObjectRestApiContract contract)
        {
            if (contract.ObjectId == null || !await landmarkObjectRepository.AnyAsync(x => x.ObjectId == contract.ObjectId && x.Id != contract.Id))
                return;

            throw new InvalidOperationException("ObjectId should be unique!");
        }

        /// <summary>
        /// ObjectSystemType takes precedence over LandmarkObjectTypeId when both are set.
        /// </summary>
        private async Task<LandmarkObjectInputContract> ValidateAndGetInputContract(LandmarkObjectRestApiContract contract, bool validateObjectType = true)
        {
            await ValidateLandMarkObject(contract);

            if (!contract.ObjectSystemType.HasValue && !contract.LandmarkObjectTypeId.HasValue && validateObjectType)
            {
                throw new InvalidOperationException("Please specify ObjectType or LandmarkObjectTypeId.");
            }

            // Example: if ObjectSystemType is set but matches no type row, the result is
            // Guid.Empty. If only LandmarkObjectTypeId is set, that id is used. If neither is set,
            // which is allowed when validateObjectType is false, the result is also Guid.Empty.
            var objectType = !contract.ObjectSystemType.HasValue
                ? contract.LandmarkObjectTypeId.GetValueOrDefault()
                : await landmarkObjectTypeRepository.GetAll().Where(s => s.SystemType == contract.ObjectSystemType).Select(s => s.Id).FirstOrDefaultAsync();

            return new LandmarkObjectInputContract
            {
                Abbreviation = contract.Abbreviation,
                City = contract.City,
                Email = contract.Email,
                Fax = contract.Fax,
                LandmarkObjectTypeId = objectType,
                MapLatitude = contract.MapLatitude,
                MapLongitude = contract.MapLongitude,
                MapAddress = contract.MapAddress,
                Name = contract.Name,
                ObjectId = contract.ObjectId,
                OperatingFileNumber = contract.OperatingFileNumber,
                Phone = contract.Phone,
                PostCode = contract.PostCode,
                StreetAndNumberOrPoi = contract.StreetAndNumberOrPoi,
                Status = contract.ObjectStatus,
                Notes = contract.Notes
            };
        }
    }
}
