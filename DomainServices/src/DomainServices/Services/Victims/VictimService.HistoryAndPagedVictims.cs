/*
 * Builds two read views of victims: a merged change history for one victim, and a filtered, paged
 * victim list for a mission and, if requested, its related missions. The history path loads one
 * victim with its three history collections, flattens them into a single sequence and maps each
 * entry to a contract. The paged path collects mission ids inside a shared data context scope,
 * builds the filtered query, counts every match, then fetches one page and projects it to
 * contracts.
 */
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
        public async Task<List<VictimHistoryContract>> GetHistoryForVictim(Guid victimId)
        {
            // The include names are the three history collections that are concatenated below.
            var victims = (await victimRepository.GetMany(x => x.Id == victimId, nameof(Victim.VictimHistory), nameof(Victim.VictimMarkerHistory), nameof(Victim.VictimTriageHistory)).ToListAsync());
            // Entries come out in concatenation order (general, then marker, then triage) and are
            // not sorted here.
            var histories = victims.SelectMany(ss => ss.VictimHistory.Concat(ss.VictimMarkerHistory).Concat(ss.VictimTriageHistory)).ToList();

            // For fields listed in SpecialVictimHistoryField3, the staff name is taken from the
            // loaded victims matched by ForeignId, so it is null unless ForeignId equals this
            // victim's id. Other fields use the foreign navigation's name. The value texts and
            // location detail each receive the whole flattened history, which is rebuilt for every
            // entry.
            var result = histories.Select(s => new VictimHistoryContract
            {
                VictimId = s.VictimId,
                Id = s.Id,
                Date = s.DateCreated,
                Time = s.DateCreated.ToIntergasString(),
                StaffName = Includes.SpecialVictimHistoryField3.Contains(s.VictimField) ? victims.FirstOrDefault(f => f.Id == s.ForeignId)?.Name : s.VictimHistoryForeign?.Name,
                VictimName = s.Victim?.Name,
                ChangeText = s.VictimField.GetDescription(),
                Value = s.Value,
                NewValue = s.NewValue,
                NewValueText = LoadValueInformation(s, victims.SelectMany(ss => ss.VictimHistory.Concat(ss.VictimMarkerHistory).Concat(ss.VictimTriageHistory)).ToList()),
                ValueText = LoadValueInformation(s, victims.SelectMany(ss => ss.VictimHistory.Concat(ss.VictimMarkerHistory).Concat(ss.VictimTriageHistory)).ToList()),
                LocationDetail = LoadAdditionalInformation(s, victims.SelectMany(ss => ss.VictimHistory.Concat(ss.VictimMarkerHistory).Concat(ss.VictimTriageHistory)).ToList()),
                RadioCall = s.Mission?.RadioCallName,
                IconClass = LoadVitimHistoryContractIcon(s),
                MissionId = s.Mission?.Id,
                MissionName = s.Mission?.Name,
                VictimPriority = (int)s.Priority,
            }).ToList();

            return result;
        }

        public async Task<PagedContract<GetVictimsContract, VictimOrderOptions>> GetVictims(VictimFilterContract contract)
        {
            var currentUserSession = await _userSessionService.GetCurrentUserSession();

            // MissionId.Value throws InvalidOperationException when MissionId is null, so a
            // mission id is required here and in every later use.
            var sectorIds = await GetAccessibleSectorIdsForCurrentUser(contract.MissionId.Value);

            var victimsQueryList = new List<GetVictimsContract>();
            var totalCount = 0;
            
            using (_dataContextScopeFactory.CreateSharedDataContextScope())
            {
                // The include path loads the organogram areas with their linked missions, which
                // supply the area mission ids below.
                var currentMission = await _missionRepository.GetSingleByIdAsync(contract.MissionId.Value, new[] { "OrganogramAreas.MissionAsOrganogramArea" });

                var missionIdsIncludesCurrentMission = new List<Guid>() { contract.MissionId.Value};
                // add multi missions
                if (contract.IsMultiMission)
                {
                    // Child missions are added only when multi-mission is requested and the
                    // mission was found.
                    if (currentMission?.ChildMissions != null)
                        missionIdsIncludesCurrentMission.AddRange(currentMission.ChildMissions.Select(x => x.Id));
                }

                // add OrganogramAreas missions 


                var missionAreIds = currentMission?.OrganogramAreas?.Where(q => q.Type == OrganogramAreaTypeEnum.Mission && q.MissionAsOrganogramArea != null).Select(q => q.MissionAsOrganogramArea.Id).ToList();
                var currentMissionHasMissionAreas = missionAreIds?.Any() == true;


                // Area missions are added only when they are requested and at least one area of
                // type Mission links a mission. For example, [A, B] plus area missions [B, C]
                // becomes [A, B, C] after Distinct.
                if (contract.IncludeOrganogramAreaMissions & currentMissionHasMissionAreas)
                {
                    missionIdsIncludesCurrentMission.AddRange(missionAreIds);
                    missionIdsIncludesCurrentMission = missionIdsIncludesCurrentMission.Distinct().ToList();
                }


                var query = BuildFilteredVictimsQuery(contract, currentUserSession, missionIdsIncludesCurrentMission, sectorIds);

                // The count runs on the unpaged query, so TotalCount covers every match and not
                // just this page.
                totalCount = query.Count();

                // For example, Skip 20 and Take 10 return matches 21 to 30.
                var victims = query.Skip(contract.Skip).Take(contract.Take);

                var queryResult = victims.Select(_victimMapper.ProjectToGetVictimsContract);

                // The query runs here, while the shared data context scope is still open.
                victimsQueryList = queryResult.ToList();
            }

            return new PagedContract<GetVictimsContract, VictimOrderOptions>(contract)
            {
                Items = victimsQueryList,
                TotalCount = totalCount                
            };
        }
    }
}
