/*
 * Exposes department stations to the REST API. Reads run one shared query over the department
 * repository, while writes map the REST contract onto the domain form contract and pass it to the
 * department station service. Get, Get by id and GetByExternalId all go through
 * GetDepartmentsForRestApi, which drops soft-deleted rows and adds optional filters before
 * projecting. Update reads the stored entity first, so the form contract also carries the fields
 * the REST contract lacks.
 */
using MiviZo.RestApi.Contracts.Department;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.DepartmentsStations;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MiviZo.RestApi.Services
{
    public class DepartmentRestApiService : IDepartmentRestApiService
    {
        private readonly IDepartmentStationService departmentStationService;
        private readonly IRepository<DepartmentStation> departmentStationRepository;

        public DepartmentRestApiService(IDepartmentStationService departmentStationService, IRepository<DepartmentStation> departmentStationRepository)
        {
            this.departmentStationService = departmentStationService;
            this.departmentStationRepository = departmentStationRepository;
        }

        public async Task<List<DepartmentRestApiContract>> Get()
        {
            return await GetDepartmentsForRestApi();
        }

        public async Task<DepartmentRestApiContract> Get(Guid id)
        {
            // Returns null when no department with a null DeleteDate has this id, because the
            // helper filters out every row with a DeleteDate.
            return (await GetDepartmentsForRestApi(id)).FirstOrDefault();
        }

        public async Task<DepartmentRestApiContract> GetByExternalId(string externalId)
        {
            // Returns null when no non-deleted department has this external id.
            return (await GetDepartmentsForRestApi(externalId: externalId)).FirstOrDefault();
        }

        public async Task<AddOperationResultContract> Add(DepartmentRestApiContract contract)
        {
            // Only the name, the abbreviation, the external id and the two external-mission flags
            // are set here. All other form fields keep their defaults, and the service's result is
            // returned as it is.
            return await departmentStationService.Add(new DepartmentStationFormInputContract
            {
                Name = contract.Name,
                Abbreviation = contract.Abbreviation,
                ExternalId = contract.ExternalId,
                HasSharedAccessToExternalMissions = contract.SharedAccessToExternalMissions,
                HasExternalMissionOwner = contract.ExternalMissionOwner
            });
        }

        public async Task<OperationResultContract> Update(Guid id, DepartmentRestApiContract contract)
        {
            // Loads the stored department so that fields the REST contract does not carry can be
            // handed to Edit with their current values. These are the address, contact details,
            // map position, parent, IsMain and IsLeading.
            var departmentEntity = await departmentStationRepository.GetSingleByIdAsync(id);
            return await departmentStationService.Edit(new DepartmentStationFormInputContract
            {
                Id = id,
                Name = contract.Name,
                Abbreviation = contract.Abbreviation,
                HasSharedAccessToExternalMissions = contract.SharedAccessToExternalMissions,
                HasExternalMissionOwner = contract.ExternalMissionOwner,
                ExternalId = contract.ExternalId,
                City = departmentEntity.City,
                Description = departmentEntity.Description,
                Email = departmentEntity.Email,
                IsLeading = departmentEntity.IsLeading,
                IsMain = departmentEntity.IsMain,
                MapAddress = departmentEntity.MapAddress,
                MapLatitude = departmentEntity.MapLatitude,
                MapLongitude = departmentEntity.MapLongitude,
                ParentId = departmentEntity.ParentId,
                Phone = departmentEntity.Phone,
                PostCode = departmentEntity.PostCode,
                Street = departmentEntity.Street,
                StreetNumber = departmentEntity.StreetNumber
            });
        }

        /// <summary>
        /// Starts from departments with no DeleteDate, narrows by id when one is given, and narrows
        /// by externalId when it is non-empty. Both filters can apply together. The filters and the
        /// projection are composed on the query before ToListAsync, so they run as a single
        /// database query.
        /// </summary>
        private async Task<List<DepartmentRestApiContract>> GetDepartmentsForRestApi(Guid? id = null, string externalId = null)
        {
            var departments = departmentStationRepository.GetMany(m => m.DeleteDate == null);

            if (id.HasValue)
                departments = departments.Where(m => m.Id == id);

            if (!string.IsNullOrEmpty(externalId))
                departments = departments.Where(m => m.ExternalId == externalId);

            return await departments.Select(ds => new DepartmentRestApiContract
            {
                Id = ds.Id,
                Abbreviation = ds.Abbreviation,
                SharedAccessToExternalMissions = ds.SharedAccessToExternalMissions,
                ExternalMissionOwner = ds.ExternalMissionOwner,
                Name = ds.Name,
                ExternalId = ds.ExternalId,
                IsMain = ds.IsMain
            }).ToListAsync();
        }

        /// <summary>
        /// Checks every row with this external id, soft-deleted ones included, so the external id
        /// of a deleted department still makes this return false.
        /// </summary>
        public async Task<bool> IsExternalIdUnique(string externalId)
        {
            return !await departmentStationRepository.AnyAsync(o => o.ExternalId == externalId);
        }
    }
}
