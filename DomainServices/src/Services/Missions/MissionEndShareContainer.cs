/*
 * Supplies the work for the end-share job: for a given site it yields a single job item that
 * carries only that site's id, so each run for a site gets exactly one item to hand to the
 * end-share handler.
 */
using System;
using System.Collections.Generic;
using Dto.Missions;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Services.HostedService;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Interfaces;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Missions;

namespace Services.Missions
{
    public class MissionEndShareContainer : BaseJobItemsContainer<MissionEndShareDto>,IMissionEndShareContainer
    {
        private readonly IRepository<MissionShareConfiguration> repository;
        public MissionEndShareContainer(IRepository<MissionShareConfiguration> repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// The list is built from siteId alone, so it always holds exactly one item, whatever data
        /// exists for the site.
        /// </summary>
        public override IEnumerable<MissionEndShareDto> GetAll(Guid siteId)
        {
            return new List<MissionEndShareDto>
            {
                new MissionEndShareDto(siteId)
            };
        }
    }
}
