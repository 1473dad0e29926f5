/*
 * Defines damage records grouped under an organogram area. The method set matches
 * IBaseMissionRestApiService but uses an organogram area id instead of a mission id, without
 * inheriting from it.
 */
namespace MiviZo.RestApi.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MiviZo.RestApi.Contracts.OrganogramArea;
    using DomainServices.Contracts.Common;

    public interface IDamageRestApiService
    {
        Task<DamageRestApiContract> Get(Guid id, Guid organogramAreaId);
        Task<DamageRestApiContract> GetByExternalId(string externalId, Guid organogramAreaId);
        Task<List<DamageRestApiContract>> Get(Guid organogramAreaId);
        Task<AddOperationResultContract> Add(DamageRestApiContract contract, Guid organogramAreaId);
        /// <summary>
        /// The order is contract, record id, area id, matching the mission-scoped Update.
        /// </summary>
        Task<OperationResultContract> Update(DamageRestApiContract contract, Guid id, Guid organogramAreaId);
        /// <summary>
        /// External-id uniqueness is checked within one organogram area.
        /// </summary>
        Task<bool> IsExternalIdUnique(string externalId, Guid organogramAreaId);
    }
}
