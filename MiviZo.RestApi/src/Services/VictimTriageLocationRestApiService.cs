/*
 * Lists every victim triage location for the REST layer, copying only Id, Name and Order from each
 * stored entity.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts.Victim;
using MiviZo.RestApi.Interfaces;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;

namespace MiviZo.RestApi.Services
{
	public class VictimTriageLocationRestApiService : IVictimTriageLocationRestApiService
	{
		private readonly IRepository<VictimTriageLocation> victimTriageLocationRepository;

		public VictimTriageLocationRestApiService(IRepository<VictimTriageLocation> victimTriageLocationRepository )
		{
			this.victimTriageLocationRepository = victimTriageLocationRepository;
		}

		public async Task<List<VictimTriageLocationRestApiContract>> Get()
		{
			// No filter or sort is applied; Order is only copied as a value, so callers get rows
			// in whatever order the query returns.
			return await victimTriageLocationRepository.GetAll().Select(o => new VictimTriageLocationRestApiContract{ Id = o.Id, Name = o.Name, Order = o.Order }).ToListAsync();
		}
	}
}
