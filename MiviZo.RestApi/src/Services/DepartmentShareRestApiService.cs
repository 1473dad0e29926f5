/*
 * Exposes the department shares of one mission to the REST API. Both Add and Update go through
 * CreateDepartmentShare, which turns the REST contract into a share request for the mission share
 * service. Reads query the mission share configuration repository for a single mission and project
 * its rows into the REST contract. Each read is scoped by missionId, with optional filters on the
 * department station id or the external id.
 */
using MiviZo.RestApi.Contracts.Department;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Services
{
    public class DepartmentShareRestApiService : IDepartmentShareRestApiService
    {
        private readonly IRepository<MissionShareConfiguration> missionShareConfigurationRepository;
        private readonly IMissionShareService missionShareService;

        public DepartmentShareRestApiService(IRepository<MissionShareConfiguration> missionShareConfigurationRepository, IMissionShareService missionShareService)
        {
            this.missionShareConfigurationRepository = missionShareConfigurationRepository;
            this.missionShareService = missionShareService;
        }

        public async Task<AddOperationResultContract> Add(DepartmentShareRestApiContract contract, Guid missionId) 
        {
            return await CreateDepartmentShare(contract, missionId);
        }

        private async Task<AddOperationResultContract> CreateDepartmentShare(DepartmentShareRestApiContract contract, Guid missionId)
        {
            // HasFullAccess picks FullyShared when true and NotFullyShared when false. contract.Id
            // is the department station being shared to, not an id of the share itself.
            var operationResult = (await missionShareService.ShareToDepartment(new MissionShareToDepartmentContract
            { 
                DepartmentStationId = contract.Id,
                MissionId = missionId,
                ExternalId = contract.ExternalId, 
                ShareStatus = contract.HasFullAccess ? MissionShareStatusEnum.FullyShared : MissionShareStatusEnum.NotFullyShared
            })).Success;

            // Only the Success flag of the share call is kept. The result carries Guid.Empty as
            // its id, so callers cannot read a created id from it.
            return new AddOperationResultContract(Guid.Empty, operationResult, "");
        }

        public async Task<DepartmentShareRestApiContract> Get(Guid id, Guid missionId)
        {
            // The id here is matched against DepartmentStationId, so this finds the share for that
            // department within the mission, or returns null.
            return (await GetDepartmentSharesForRestApi(missionId, id)).FirstOrDefault();
        }

        public async Task<List<DepartmentShareRestApiContract>> Get(Guid missionId)
        {
            return await GetDepartmentSharesForRestApi(missionId);
        }

        public async Task<DepartmentShareRestApiContract> GetByExternalId(string externalId, Guid missionId)
        {
            return (await GetDepartmentSharesForRestApi(missionId, externalId: externalId)).FirstOrDefault();
        }


        public async Task<OperationResultContract> Update(DepartmentShareRestApiContract contract, Guid id, Guid missionId)
        {
            // Runs the same share call as Add. The department comes from contract.Id, and the id
            // argument is not read.
            return await CreateDepartmentShare(contract, missionId);
        }

        /// <summary>
        /// Starts from all configuration rows of the mission and adds a department filter when id
        /// is given. It adds an external id filter when externalId is non-empty. It projects before
        /// ToListAsync, so all of this runs as one query.
        /// </summary>
        private async Task<List<DepartmentShareRestApiContract>> GetDepartmentSharesForRestApi(Guid missionId, Guid? id = null, string externalId = null)
        {
            var missionShares = missionShareConfigurationRepository.GetMany(s => s.MissionId == missionId);

            if (id.HasValue)
                missionShares = missionShares.Where(m => m.DepartmentStationId == id);

            if (!string.IsNullOrEmpty(externalId))
                missionShares = missionShares.Where(m => m.ExternalId == externalId);

            return await missionShares.Select(ds => new DepartmentShareRestApiContract
            {
                Id = ds.DepartmentStationId.GetValueOrDefault(),
                HasFullAccess = ds.HasFullAccess,
                ExternalId = ds.ExternalId
            }).ToListAsync();
        } 

        /// <summary>
        /// Returns true for any arguments; no lookup is made.
        /// </summary>
        public async Task<bool> IsExternalIdUnique(string externalId, Guid missionId)
        {
            return true;
        }
    }
}
