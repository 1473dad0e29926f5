using Contracts.LogisticModule;
using DomainModel.Entitites;
using DomainServices.Contracts.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Victims;
using Enums.PagedSort;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common.Extensions;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Microsoft.Extensions.Logging;

namespace DomainServices.Services.Victims
{
    internal partial class VictimService : IVictimService
    {
        public async Task<List<VictimHistoryContract>> GetVictimHistoryVictimHistory(Guid victimId)
        {
            // Rows are sorted by creation date so that Index and the value lookups against earlier
            // rows follow the order the changes were made in.
            var victimHistory = await _victimHistoryRepository.GetMany(s => s.VictimId == victimId, new[] { "User" }).OrderBy(d => d.DateCreated).ToListAsync();

            // Only history rows for the rehabilitation-area sector field carry a sector id in
            // ValueId, so only those are looked up for symbols.
            var sectorIds = victimHistory.Where(s => s.VictimField == VictimFieldEnum.SectorId).Select(s => s.ValueId).ToList();

            // One query loads the symbol of every referenced sector, keyed by sector id. A sector
            // that no longer exists is simply absent, and its row then gets a null SymbolId and an
            // empty SymbolLabel.
            var sectorSymbols = await _organogramAreaRepository.GetAll().Where(s => sectorIds.Contains(s.Id)).Select(s => new { SymbolId = s.SymbolId, SymbolLabel = s.SymbolLabel, Id = s.Id }).ToDictionaryAsync(x => x.Id, y => y);

            // Index is the 1-based position in creation order. IndexOf makes this quadratic in the
            // number of history rows, and every row needs a loaded User.
            return victimHistory.Select(s => new VictimHistoryContract()
            {
                Index = victimHistory.IndexOf(s) + 1,
                DateCreated = s.DateCreated,
                UserName = s.User.Name,
                UserPhone = s.User.Phone,
                Value = LoadValueInformation(s, victimHistory),
                AdditionalInformation = LoadAdditionalInformation(s, victimHistory),
                VictimFieldEnum = new EnumContract<VictimFieldEnum>(s.VictimField),
                SymbolId = s.ValueId.HasValue && sectorSymbols.ContainsKey(s.ValueId.Value) ? sectorSymbols[s.ValueId.Value]?.SymbolId : null,
                SymbolLabel = s.ValueId.HasValue && sectorSymbols.ContainsKey(s.ValueId.Value) ? sectorSymbols[s.ValueId.Value]?.SymbolLabel : string.Empty,
                Icon = LoadVitimHistoryContractIcon(s)
            }).ToList();
        }

        public async Task<PagedContract<GetVictimsContract, VictimOrderOptions>> GetVictims(VictimFilterContract contract)
        {
            var currentUserSession = await _userSessionService.GetCurrentUserSession();

            // MissionId must have a value here, or .Value throws before any query runs. The result
            // limits the list to the sectors the current user may access.
            var sectorIds = await GetAccessibleSectorIdsForCurrentUser(contract.MissionId.Value);

            var victimsQueryList = new List<GetVictimsContract>();
            var totalCount = 0;
            
            using (_dataContextScopeFactory.CreateSharedDataContextScope())
            {
                // Areas are loaded with their linked missions so that area operations can be
                // collected below without further queries.
                var currentMission = await _missionRepository.GetSingleByIdAsync(contract.MissionId.Value, new[] { "OrganogramAreas.MissionAsOrganogramArea" });

                var missionIdsIncludesCurrentMission = new List<Guid>() { contract.MissionId.Value};
                // add multi missions
                if (contract.IsMultiMission)
                {
                    if (currentMission?.ChildMissions != null)
                        missionIdsIncludesCurrentMission.AddRange(currentMission.ChildMissions.Select(x => x.Id));
                }

                // add OrganogramAreas missions 


                var missionAreIds = currentMission?.OrganogramAreas?.Where(q => q.Type == OrganogramAreaTypeEnum.Mission && q.MissionAsOrganogramArea != null).Select(q => q.MissionAsOrganogramArea.Id).ToList();
                var currentMissionHasMissionAreas = missionAreIds?.Any() == true;


                // The non-short-circuit & evaluates both sides. Area missions are added only when
                // requested and when at least one exists.
                if (contract.IncludeOrganogramAreaMissions & currentMissionHasMissionAreas)
                {
                    missionIdsIncludesCurrentMission.AddRange(missionAreIds);
                    // An area mission may already be the current mission or a child mission, so
                    // duplicates are removed before filtering.
                    missionIdsIncludesCurrentMission = missionIdsIncludesCurrentMission.Distinct().ToList();
                }


                var query = BuildFilteredVictimsQuery(contract, currentUserSession, missionIdsIncludesCurrentMission, sectorIds);

                // The total is counted on the full filtered query before paging, so the pager
                // knows the overall number of casualties.
                totalCount = query.Count();

                // Skip and Take come straight from the request. For example, Skip 20 and Take 10
                // returns items 21 to 30.
                var victims = query.Skip(contract.Skip).Take(contract.Take);

                var queryResult = victims.Select(_victimMapper.ProjectToGetVictimsContract);

                victimsQueryList = queryResult.Select(_victimMapper.ProjectToGetVictimsContract).ToList();
            }

            return new PagedContract<GetVictimsContract, VictimOrderOptions>(contract)
            {
                Items = victimsQueryList,
                TotalCount = totalCount                
            };
        }
    }
}
