/*
 * Builds the mission information view from a mission loaded with its own equipment and its child
 * missions' equipment, and turns that equipment into flat DTO lists. It also decides whether the
 * current user's department station may edit a mission and reads a mission's state history. For
 * synchronization it sends change requests for simulation and simulation-template missions, and
 * maps referenced ids to display names per resolve type. It also rebuilds JSON objects into types
 * named by assembly-qualified strings and gathers synchronization events from the ordered event
 * creators. Both mission loads use MissionEquipmentIncludePaths, since
 * GetRelatedEquipment(Mission) reads only navigation collections already loaded on the entity.
 */
using AutoMapper;
using Contracts;
using Contracts.Import;
using Contracts.Missions;
using DevExpress.XtraReports.UI;
using Microsoft.EntityFrameworkCore;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Common;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Dto.Mission;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Contracts.Common;
using Contracts.Import;
using Contracts.Missions;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Dto.Common;
using DomainServices.Dto.Mission;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text.Encodings.Web;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Framework.DataAccess.DataContext;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService
    {
        /// <summary>
        /// The mission's equipment and its child missions' equipment, which GetRelatedEquipment(Mission) reads.
        /// </summary>
        private static readonly string[] MissionEquipmentIncludePaths =
        [
            "MissionEquipment",
            "MissionEquipment.Equipment",
            "MissionEquipment.MissionEquipmentResources",
            "MissionEquipment.MissionEquipmentResources.MissionResource",
            "MissionEquipment.MissionEquipmentResources.MissionResource.Resource",
            "MissionEquipment.MissionEquipmentResources.MissionResource.Resource.ResourceSpecialEquipment",
            "ChildMissions",
            "ChildMissions.MissionEquipment",
            "ChildMissions.MissionEquipment.Equipment",
            "ChildMissions.MissionEquipment.MissionEquipmentResources",
            "ChildMissions.MissionEquipment.MissionEquipmentResources.MissionResource",
            "ChildMissions.MissionEquipment.MissionEquipmentResources.MissionResource.Resource"
        ];

        /// <summary>
        /// Returns an empty contract when no mission matches the id. Otherwise it fills the
        /// contract from the untracked mission, from resources read separately by id and
        /// multi-mission flag, and from the equipment list built from the loaded entity.
        /// </summary>
        public async Task<GetInformationAndResourcesContract> GetInformationAndResources(GetInformationAndResourcesFilterContract filter)
        {
            // AsNoTracking is used because the mission is only read here, so the context keeps no
            // change tracking for it.
            var mission = await _missionRepository.GetMany(q => q.Id == filter.MissionId, MissionEquipmentIncludePaths).AsNoTracking().FirstOrDefaultAsync();

            if (mission == null)
                return new GetInformationAndResourcesContract();

            var missionResourcesInformation = await GetRelatedResources(filter.MissionId, filter.IsMultiMission);
            var missionEquipmentInformation = await GetRelatedEquipment(mission);

            // The priority query starts here but is awaited inside the initializer below; only
            // in-memory property reads run between the start and that await.
            var missionPriorities = _missionPriorityRepository.GetAll().Select(p => new MissionPriorityContract(p)).ToListAsync();

            // HasChildren comes from the included ChildMissions, and FMSStatuses wraps every
            // FMSResourceStatusEnum value in an EnumImageContract, in enum declaration order.
            var model = new GetInformationAndResourcesContract
            {
                Id = mission.Id,
                AlarmDetail = mission.AlarmDetail,
                Description = mission.Description,
                ObjectName = mission.ObjectName,
                ObjectId = mission.ObjectId,
                Street = mission.Street,
                PostCode = mission.PostCode,
                StreetNumber = mission.StreetNumber,
                City = mission.City,
                District = mission.District?.Name,
                AdditionalInformation = mission.AdditionalInformation,
                RelatedResources = missionResourcesInformation,
                RelatedEquipment = missionEquipmentInformation,
                StartDate = mission.StartDate,
                YearId = mission.YearId,
                State = mission.MissionState,
                Priority = mission.Priority,
                PriorityId = mission.PriorityId,
                MissionPriorities = await missionPriorities,
                ReporterContactPerson = mission.ReporterContactPerson,
                SituationReported = mission.SituationReported,
                SituationObserved = mission.SituationObserved,
                MapAddress = mission.MapAddress,
                MapLatitude = mission.MapLatitude,
                MapLongitude = mission.MapLongitude,
                HasChildren = mission.ChildMissions.Any(),
                FMSStatuses = Enum.GetValues(typeof(FMSResourceStatusEnum)).Cast<FMSResourceStatusEnum>().Select(a => new EnumImageContract<FMSResourceStatusEnum>(a)).ToList(),
                ParentMissionId = mission.ParentMissionId,
                ChildMissions = mission.ChildMissions,
                DispatchNumber = mission.DispatchNumber
            };

            return model;
        }

        /// <summary>
        /// Has no await, so it finishes synchronously. A null mission gives an empty list. The
        /// parent's equipment is added first and the children's equipment after it, so the parent's
        /// entries always come before its children's entries in the result.
        /// </summary>
        public async Task<List<MissionRelatedEquipmentDto>> GetRelatedEquipment(Mission mission)
        {
            var groupedResult = new List<MissionRelatedEquipmentDto>();
            if (mission == null)
                return groupedResult;
            // Rows with a DeleteDate are soft-deleted and skipped. The flag passed for the parent
            // is true when the mission has any child missions.
            AddMissionEquipments(mission.MissionEquipment.Where(q => !q.DeleteDate.HasValue).ToList(), mission.ChildMissions.Any(), groupedResult);

            // Equipment of all child missions is flattened into one list and added with the flag
            // false, again without rows that have a DeleteDate.
            AddMissionEquipments(mission.ChildMissions.SelectMany(q => q.MissionEquipment).Where(q => !q.DeleteDate.HasValue).ToList(), false, groupedResult);

            return groupedResult;
        }

        /// <summary>
        /// Unlike GetInformationAndResources, this load is tracked, and then the entity overload
        /// builds the list. An unknown id gives an empty list.
        /// </summary>
        public async Task<List<MissionRelatedEquipmentDto>> GetRelatedEquipment(Guid missionId)
        {
            var mission = await _missionRepository.GetMany(q => q.Id == missionId, MissionEquipmentIncludePaths).FirstOrDefaultAsync();

            if (mission == null)
                return new List<MissionRelatedEquipmentDto>();

            return await GetRelatedEquipment(mission);
        }

        /// <summary>
        /// Passes both the inner Contract and the whole synchronization contract to AddMultiple and
        /// always reports success with an empty message; any exception from AddMultiple propagates
        /// to the caller.
        /// </summary>
        public async Task<AddOperationResultContract> AddMultipleFromEvent(AddMultipleMissionSynchronizationContract addMultipleMissionSynchronizationContract)
        {
            var missionInfo = await AddMultiple(addMultipleMissionSynchronizationContract.Contract, addMultipleMissionSynchronizationContract);
            return new AddOperationResultContract(missionInfo.Id, true, "");
        }

        /// <summary>
        /// The current user's name is looked up once, through GetNames with a single id, and shared
        /// by both senders. FirstOrDefault can yield null, so the senders take a nullable contract.
        /// Simulation missions are handled before simulation-template missions.
        /// </summary>
        private async Task SendChangeRequestsToSimulationTemplate(IEnumerable<Mission> missions)
        {
            var currentUserSession = await _userSessionManager.GetCurrentUserSession();
            var userName = (await _userService.GetNames([currentUserSession.UserId])).FirstOrDefault();


            await SendChangeRequestsToSimulationMission(missions, userName);
            await SendChangeRequestsToSimulationTemplateMission(missions, userName);
        }

        private async Task SendChangeRequestsToSimulationMission(IEnumerable<Mission> missions, BaseEntityContract? userName)
        {
            // Returns early when no mission in the set is a Simulation mission, so the loop runs
            // only when it has work.
            var hasSimulationMission = missions.Any(x => x.MissionCategory == MissionCategoryEnum.Simulation);
            if (!hasSimulationMission)
            {
                return;
            }

            foreach (var mission in missions)
            {
                if (mission.MissionCategory == MissionCategoryEnum.Simulation)
                {
                    // Each Simulation mission sends the storybook request and then the weather
                    // request, one after the other. The user name is passed, or null when no name
                    // was found.
                    await _storybookService.SendChangeRequestsToTemplate(mission.Id, userName?.Name);
                    await _simulationWeatherService.SendChangeRequestToTemplate(mission.Id, userName?.Name);
                }
            }
        }

        private async Task SendChangeRequestsToSimulationTemplateMission(IEnumerable<Mission> missions, BaseEntityContract? userName)
        {
            var hasSimulationMission = missions.Any(x => x.MissionCategory == MissionCategoryEnum.SimulationTemplate);
            if (!hasSimulationMission)
            {
                return;
            }

            foreach (var mission in missions)
            {
                if (mission.MissionCategory == MissionCategoryEnum.SimulationTemplate)
                {
                    // One event is sent per SimulationTemplate mission. It carries only ActionType
                    // Add and no mission id, so three template missions produce three identical
                    // notifications.
                    await _simulationChangeClientNotifier.Notify(new SimulationChangeEvent { ActionType = ActionTypeEnum.Add });
                }
            }
        }
        /// <summary>
        /// A session without a DepartmentStationId can always edit. Otherwise editing is allowed
        /// when the mission has no main station, when its main station is the user's, or when a
        /// share configuration for the user's station has full access. Example: user station A,
        /// main station B, share for A with HasFullAccess false gives false.
        /// </summary>
        public async Task<bool> CanEditMission(Guid missionId)
        {
            var userSession = await _userSessionManager.GetCurrentUserSession();

            if (userSession.DepartmentStationId != null)
            {
                var mission = await _missionRepository.GetSingleByIdAsync(missionId, "MissionShareConfigurations");
                if (mission.MainDepartmentStationId == null
                    || mission.MainDepartmentStationId == userSession.DepartmentStationId.Value
                    || mission.MissionShareConfigurations.Any(o => o.DepartmentStationId == userSession.DepartmentStationId.Value && o.HasFullAccess))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        #region Mission State history

        /// <summary>
        /// Enum.Parse throws when a stored Value is not a MissionStateEnum name or number, and it
        /// runs twice per row, once for the state and once for its icon. A count of zero gives an
        /// empty list.
        /// </summary>
        public async Task<List<MissionStateHistoryContract>> GetMissionStateHistory(Guid id, int count)
        {
            // Only the mission's history rows for the State field are read, at most count of them,
            // ordered by DateModified descending; the stored values are parsed once loaded.
            var stateHistory = (await _missionHistoriesRepository
                .GetMany(h => h.MissionId == id && h.MissionField == MissionFieldEnum.MissionState, nameof(MissionHistory.User), nameof(MissionHistory.Role))
                .OrderByDescending(h => h.DateModified)
                .Take(count)
                .ToListAsync())
                .Select(m => new MissionStateHistoryContract
                {
                    MissionState = (MissionStateEnum)Enum.Parse(typeof(MissionStateEnum), m.Value),
                    StateIcon = EnumImageContract<MissionStateEnum>.Get((MissionStateEnum)Enum.Parse(typeof(MissionStateEnum), m.Value)),
                    User = m.User,
                    Role = m.Role,
                    DateModified = m.DateModified
                })
                .ToList();

            return stateHistory;
        }
        #endregion

        /// <summary>
        /// Selects the repository and the display field for each resolve type. Missions use their
        /// own id text as the name, Personnel uses LastName, ResourceType uses Type, and Symbol
        /// uses SymbolName. Any resolve type not listed gives an empty dictionary.
        /// </summary>
        private Dictionary<Guid, string> GetDictionary(KeyValuePair<Enums.ResolveTypeEnum, List<Guid>> dependenciesReferenceId)
        {
            var method = dependenciesReferenceId.Key switch
            {
                Enums.ResolveTypeEnum.Mission => GetDictionaryFromRepository(_missionRepository, r => r.Id.ToString(), r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.MissionPriority => GetDictionaryFromRepository(_missionPriorityRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.Role => GetDictionaryFromRepository(_roleRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.User => GetDictionaryFromRepository(_userRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.Department => GetDictionaryFromRepository(_departmentStationRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.RadioChannel => GetDictionaryFromRepository(_radioChannelRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.LandmarkObject => GetDictionaryFromRepository(_landmarkObjectRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.VictimTriageLocation => GetDictionaryFromRepository(_victimTriageLocationRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.ResourceType => GetDictionaryFromRepository(_resourceTypeRepository, r => r.Type, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.AlarmKeyword => GetDictionaryFromRepository(_alarmKeywordRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.Symbol => GetDictionaryFromRepository(_symbolRepository, r => r.SymbolName, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.ResourceGroupTemplate => GetDictionaryFromRepository(_resourceGroupTemplateRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.Personnel => GetDictionaryFromRepository(_personnelRepository, r => r.LastName, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.District => GetDictionaryFromRepository(_districtRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                Enums.ResolveTypeEnum.SpecialEquipment => GetDictionaryFromRepository(_specialEquipmentRepository, r => r.Name, r => r.Id, dependenciesReferenceId.Value),
                _ => new Dictionary<Guid, string>()
            };
            return method;
        }

        /// <summary>
        /// Only entities whose Id is in ids are read, and ids with no matching entity are simply
        /// absent from the result. All callers pass r.Id as idSelector, so each key is distinct and
        /// ToDictionary does not meet duplicates.
        /// </summary>
        private Dictionary<Guid, string> GetDictionaryFromRepository<T>(IRepository<T> repository, Func<T, string> nameSelector, Func<T, Guid> idSelector, List<Guid> ids) where T : Entity
        {
            return repository.GetMany(r => ids.Contains(r.Id))
                .Select(r => new KeyValuePair<Guid, string>(idSelector(r), nameSelector(r)))
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        private object ConvertToSpecifiedType(JObject obj, string targetType)
        {
            var cleanedType = Regex.Replace(targetType, ", Version=[^,\\]]+, Culture=[^,\\]]+, PublicKeyToken=[^,\\]]+", "");
            // Finds the parameterless generic JObject.ToObject overload and closes it over the
            // resolved type. If Type.GetType cannot resolve the cleaned name, an
            // InvalidOperationException naming the original type string is thrown.
            var methodInfo = typeof(JObject).GetMethod("ToObject", new Type[0]);
            var genericMethod = methodInfo.MakeGenericMethod(Type.GetType(cleanedType) ?? throw new InvalidOperationException("Can Not Convert Object to:" + targetType));
            return genericMethod.Invoke(obj, null);
        }

        /// <summary>
        /// Creators run in ascending Order, and their events are appended in that order. Every
        /// creator adds its references to the same dependenciesReference dictionary, so the caller
        /// gets the references of all events together.
        /// </summary>
        private async Task<List<BaseMissionSynchronizationEvent>> GetMissionEvents(Mission mission, Dictionary<Enums.ResolveTypeEnum, List<Guid>> dependenciesReference)
        {
            var items = new List<BaseMissionSynchronizationEvent>();
            var orderedCreators = _missionEventsCreators.OrderBy(a => a.Order);
            foreach (var creator in orderedCreators)
            {
                // The value is the same for every creator: only SimulationTemplate missions are
                // created with forExport false.
                bool forExport = mission.MissionCategory != MissionCategoryEnum.SimulationTemplate;
                var events = await creator.CreateEvents(mission.Id, null, forExport: forExport);

                foreach (var s in events)
                {
                    // Dependencies of an event are collected before RemoveValuesBeforeExport runs
                    // on that same event.
                    GetEventDependencies(s, dependenciesReference);
                    RemoveValuesBeforeExport(s);
                }
                     items.AddRange(events);
            }
            return items;
        }
    }
}
