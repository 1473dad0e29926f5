/*
 * Loads checklists from the domain service, either by one mission keyword or all at once, and maps
 * them into REST contracts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts.Dictionary;
using MiviZo.RestApi.Interfaces;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Interfaces.Administration.CheckLists;

namespace MiviZo.RestApi.Services
{
    public class CheckListRestApiService : ICheckListRestApiService
    {
        private readonly ICheckListService checkListService;

        public CheckListRestApiService(ICheckListService checkListService)
        {
            this.checkListService = checkListService;
        }

        public async Task<List<CheckListRestApiContract>> Get(string missionKeyword)
        {
            var checkLists = await checkListService.GetMany(missionKeyword);
            return TransformToRestApiContract(checkLists);
        }

        public async Task<List<CheckListRestApiContract>> GetAll()
        {
            var checkLists = await checkListService.GetAll();
            return TransformToRestApiContract(checkLists);
        }

        /// <summary>
        /// Each checklist's single MissionKeyword is wrapped in a one-element list, and null Items
        /// become an empty list, so callers never see a null collection on an item.
        /// </summary>
        private static List<CheckListRestApiContract> TransformToRestApiContract(List<CheckListContract> checkLists)
        {
            return checkLists.Select(x => new CheckListRestApiContract()
            {
                Id = x.Id,
                Name = x.Name,
                MissionKeywords = new List<string> { x.MissionKeyword },
                Description = x.Description,
                Items = x.Items?.Select(item => new CheckListItemRestApiContract()
                {
                    Name = item.Name
                }).ToList() ?? new List<CheckListItemRestApiContract>()
            }).ToList();
        }
    }
}
