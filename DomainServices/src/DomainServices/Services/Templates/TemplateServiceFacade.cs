/*
 * Serves mission and organogram templates: it lists them, turns a mission into a template, applies
 * a template to create or extend a mission, reads and saves template detail forms, and duplicates
 * or deletes templates. Creating or applying a template passes one fresh ClonedEntityDto through
 * the template subservices in a fixed order inside a transaction scope. That object collects the
 * cloned mission ids and the area, damage and enforcement contracts that later steps read, so the
 * same instance must flow through every call of one operation. After CommitAsync the gathered
 * contracts are published through the synchronization subservices, and on some paths the change
 * notifier announces the added, updated or deleted template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using Contracts.Missions;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainModel.ChangeEvents;
using DomainServices.Contracts.Administration.Districts;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Synchronization.Mission;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Missions.Querying;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Templates;
using DomainServices.Interfaces.Templates.CrmShift;
using DomainServices.Interfaces.Templates.Mission;
using DomainServices.Interfaces.Templates.Map;
using DomainServices.Interfaces.Templates.Organogram;
using DomainServices.Interfaces.Templates.Resource;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates
{
    internal partial class TemplateServiceFacade : ITemplateServiceFacade
    {
        /// <summary>
        /// Every dependency is set once in the constructor and only read afterwards; the facade
        /// keeps no other state between calls.
        /// </summary>
        private readonly IRepository<DomainModel.Entitites.Mission> missionRepository;
        private readonly IMissionTemplateSubservice missionTemplateSubservice;
        private readonly ICrmShiftScheduleTemplateSubservice crmShiftScheduleTemplateSubservice;
        private readonly IOrganogramTemplateSubservice organogramTemplateSubservice;
        private readonly IResourceTemplateSubservice resourceTemplateSubservice;
        private readonly IMapTemplateSubservice mapTemplateSubservice;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly IRepository<AlarmDetail> alarmDetailRepository;
        private readonly IRepository<AlarmKeyword> alarmKeywordRepository;
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IRepository<District> districtRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IMissionTemplateChangeClientNotifier missionTemplateChangeNotifier;
        private readonly IResourceQueryingService resourceQueryingService;
        private readonly IMissionSynchronizationSubservice missionSynchronizationSubservice;
        private readonly IOrganogramSynchronizationSubservice organogramSynchronizationSubservice;
        private readonly IDamageSynchronizationSubservice damageSynchronizationSubservice;
        private readonly Interfaces.Missions.IMissionService missionService;
        private readonly IMissionQueryingService missionQueryingService;
        private readonly IGetMissionQueryContractCreator getMissionQueryContractCreator;
        private readonly IRepository<InputForms> inputFormsRepository;


        /// <summary>
        /// Stores each injected dependency; no argument is checked for null, so a null dependency
        /// shows up only as a NullReferenceException at the first call that uses it.
        /// </summary>
        public TemplateServiceFacade(IRepository<InputForms> inputFormsRepository, ICrmShiftScheduleTemplateSubservice crmShiftScheduleTemplateSubservice, IResourceQueryingService resourceQueryingService, IRepository<MissionResource> missionResourceRepository, IGetMissionQueryContractCreator getMissionQueryContractCreator, IMissionQueryingService missionQueryingService, IRepository<AlarmDetail> alarmDetailRepository, IRepository<AlarmKeyword> alarmKeywordRepository, IRepository<District> districtRepository, ISiteSettingsProvider siteSettingsProvider, IRepository<DomainModel.Entitites.Mission> missionRepository, IMissionTemplateSubservice missionTemplateSubservice, IOrganogramTemplateSubservice organogramTemplateSubservice, IResourceTemplateSubservice resourceTemplateSubservice, IMapTemplateSubservice mapTemplateSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider, IMissionTemplateChangeClientNotifier missionTemplateChangeNotifier, IMissionSynchronizationSubservice missionSynchronizationSubservice, IOrganogramSynchronizationSubservice organogramSynchronizationSubservice, IDamageSynchronizationSubservice damageSynchronizationSubservice, Interfaces.Missions.IMissionService missionService)
        {
            this.resourceQueryingService = resourceQueryingService;
            this.missionResourceRepository = missionResourceRepository;
            this.alarmDetailRepository = alarmDetailRepository;
            this.alarmKeywordRepository = alarmKeywordRepository;
            this.districtRepository = districtRepository;
            this.siteSettingsProvider = siteSettingsProvider;
            this.missionRepository = missionRepository;
            this.missionTemplateSubservice = missionTemplateSubservice;
            this.organogramTemplateSubservice = organogramTemplateSubservice;
            this.resourceTemplateSubservice = resourceTemplateSubservice;
            this.mapTemplateSubservice = mapTemplateSubservice;
            this.dataContextProvider = dataContextProvider;
            this.missionTemplateChangeNotifier = missionTemplateChangeNotifier;
            this.missionSynchronizationSubservice = missionSynchronizationSubservice;
            this.organogramSynchronizationSubservice = organogramSynchronizationSubservice;
            this.damageSynchronizationSubservice = damageSynchronizationSubservice;
            this.missionService = missionService;
            this.getMissionQueryContractCreator = getMissionQueryContractCreator;
            this.missionQueryingService = missionQueryingService;
            this.crmShiftScheduleTemplateSubservice = crmShiftScheduleTemplateSubservice;
            this.inputFormsRepository = inputFormsRepository;
        }

        /// <summary>
        /// Lists non-deleted missions of the MissionTemplate category, narrowed by the search text
        /// when one is given, and names each one by joining keyword, detail and description through
        /// GetMissionTemplateName.
        /// </summary>
        public async Task<GetTemplatesContract> GetMissionTemplates(GetMissionSearchContract missionSearchContract)
        {
            var templates = await GetTemplatesQuery(new MissionCategoryEnum[] { MissionCategoryEnum.MissionTemplate }, missionSearchContract)
                .Select(x => new GetTemplateContract(x.Id, GetMissionTemplateName(x), x.CreatorUser.Name, x.MissionCategory, x.DateCreated, x.DateModified))
                .ToListAsync();
            return new GetTemplatesContract(templates);
        }

        /// <summary>
        /// Passing null as the search contract means no text filter; the id list then narrows the
        /// result. Ids that do not exist, are deleted or belong to another category are simply
        /// absent from the result, and an empty id list gives an empty list.
        /// </summary>
        public async Task<GetTemplatesContract> GetMissionTemplates(IEnumerable<Guid> templateIds)
        {
            var templates = await GetTemplatesQuery(new MissionCategoryEnum[] { MissionCategoryEnum.MissionTemplate }, null)
                .Where(x => templateIds.Contains(x.Id))
                .Select(x => new GetTemplateContract(x.Id, GetMissionTemplateName(x), x.CreatorUser.Name, x.MissionCategory, x.DateCreated, x.DateModified))
                .ToListAsync();

            return new GetTemplatesContract(templates);
        }

        /// <summary>
        /// The query only returns OrganogramTemplate rows, so the name is the template's
        /// Description. The last flag is true when the template was already used in the given
        /// mission under the same parent; a null parentId matches only usages whose ParentId is
        /// also null, e.g. parentId null and a usage with ParentId null gives true, while a usage
        /// with any ParentId value gives false.
        /// </summary>
        public async Task<GetOrganogramTemplatesContract> GetOrganogramTemplates(Guid missionId, Guid? parentId)
        {
            var templates = await GetTemplatesQuery(new MissionCategoryEnum[] { MissionCategoryEnum.OrganogramTemplate }, null)
               .Select(x => new GetOrganogramTemplateContract(x.Id,
                                                            x.MissionCategory == MissionCategoryEnum.OrganogramTemplate ? x.Description : GetMissionTemplateName(x),
                                                            x.CreatorUser.Name,
                                                            x.DateCreated,
                                                            x.DateModified,
                                                            x.TemplateUsedMissions.Any(y => y.MissionId == missionId
                                                                                         && (y.ParentId == parentId || (y.ParentId == null && parentId == null)))))
               .ToListAsync();
            return new GetOrganogramTemplatesContract(templates);
        }

        /// <summary>
        /// Turns an existing mission into a full mission template and returns the new template's
        /// id, which is the CloneId recorded in clonedEntityDto by the subservice.
        /// </summary>
        public async Task<AddOperationResultContract> CreateMissionTemplate(Guid missionId)
        {
            var cloneConfiguration = CloneConfigurationDto.MissionTemplateCloneConfiguration;
            // Shared accumulator for the whole operation; CreateTemplate and
            // SynchronizeCreateTemplate read what CreateMissionTemplate wrote into it.
            ClonedEntityDto clonedEntityDto = new ClonedEntityDto();
            using (var scope = dataContextProvider.CreateTransactionScope())
            {
                DomainModel.Entitites.Mission templateMission = await missionTemplateSubservice.CreateMissionTemplate(missionId, clonedEntityDto);
                await CreateTemplate(clonedEntityDto, cloneConfiguration);
                // Publishing runs only after the commit; if any earlier step throws, both
                // CommitAsync and the synchronization calls are skipped.
                await scope.CommitAsync();
                await SynchronizeCreateTemplate(clonedEntityDto, templateMission);
            }

            // The notification is sent after the scope is disposed, carrying only the new
            // template's id as an Add.
            await missionTemplateChangeNotifier.Notify(new MissionTemplateChangeEvent()
            {
                ActionType = ActionTypeEnum.Add,
                TemplateIds = new List<Guid>() { clonedEntityDto.ClonedMission.CloneId }
            });
            return new AddOperationResultContract(clonedEntityDto.ClonedMission.CloneId, true, "");
        }

        /// <summary>
        /// Builds a simplified, named template from a mission using the organogram clone
        /// configuration, following the same transaction-then-synchronize sequence as
        /// CreateMissionTemplate; no change notification is sent on this path.
        /// </summary>
        public async Task<AddOperationResultContract> CreateOrganogramTemplate(AddTemplateSimpleContract contract)
        {
            var cloneConfiguration = CloneConfigurationDto.OrganogramTemplateCloneConfiguration;
            ClonedEntityDto clonedEntityDto = new ClonedEntityDto();
            using (var scope = dataContextProvider.CreateTransactionScope())
            {
                DomainModel.Entitites.Mission templateMission = await missionTemplateSubservice.CreateSimplifiedMissionTemplate(contract.MissionId, contract.TemplateName, clonedEntityDto);
                await CreateTemplate(clonedEntityDto, cloneConfiguration);
                await scope.CommitAsync();
                await SynchronizeCreateTemplate(clonedEntityDto, templateMission);
            }
            return new AddOperationResultContract(clonedEntityDto.ClonedMission.CloneId, true, "");
        }

        /// <summary>
        /// Publishes a freshly created template: the mission itself first, using the MissionDto and
        /// the command and dispatch area ids from CreateMissionInfoDto, then its organogram and
        /// enforcement data keyed to the template's own id and site.
        /// </summary>
        private async Task SynchronizeCreateTemplate(ClonedEntityDto clonedEntityDto, DomainModel.Entitites.Mission mission)
        {
            MissionInfoDto missionInfoDto = CreateMissionInfoDto(clonedEntityDto, mission);
           

            await missionSynchronizationSubservice.TryRunSynchronizationForNewMission(clonedEntityDto.MissionDto, missionInfoDto);
            await SynchronizeOrganogramAreaData(clonedEntityDto, mission.Id, mission.SiteId);
            await SynchronizeEnforcementAreaData(clonedEntityDto, mission.Id, mission.SiteId);
        }

        /// <summary>
        /// Publishes data produced by applying a template; events are keyed to the cloned mission's
        /// id, and the passed mission only supplies the SiteId.
        /// </summary>
        private async Task SynchronizeUseTemplate(ClonedEntityDto clonedEntityDto, DomainModel.Entitites.Mission mission)
        {
            await SynchronizeOrganogramAreaData(clonedEntityDto, clonedEntityDto.ClonedMission.CloneId, mission.SiteId);
            await SynchronizeEnforcementAreaData(clonedEntityDto, clonedEntityDto.ClonedMission.CloneId, mission.SiteId);
            await SynchronizeAddOrganogramTemplateMissionContract(clonedEntityDto, clonedEntityDto.ClonedMission.CloneId, mission.SiteId);
        }

        /// <summary>
        /// Does nothing when no organogram-template usage was recorded; otherwise the event time is
        /// the contract's DateCreated, or the current UTC time when that is null.
        /// </summary>
        private async Task SynchronizeAddOrganogramTemplateMissionContract(ClonedEntityDto clonedEntityDto, Guid missionId, Guid siteId)
        {
            if (clonedEntityDto.AddOrganogramTemplateMissionContract != null)
            {
                await missionSynchronizationSubservice.PublishUseOrgangramTemplate(clonedEntityDto.AddOrganogramTemplateMissionContract, missionId, clonedEntityDto.AddOrganogramTemplateMissionContract.DateCreated ?? DateTime.UtcNow, siteId);
            }
        }

        /// <summary>
        /// Creates are published before edits, then damages. Each contract must carry Id and
        /// DateCreated (or DateModified for edits), because .Value on a null throws
        /// InvalidOperationException. Organogram area events use the contract's own MissionId,
        /// while damage events use the missionId argument.
        /// </summary>
        private async Task SynchronizeOrganogramAreaData(ClonedEntityDto clonedEntityDto, Guid missionId, Guid siteId)
        {
            foreach (var organogramContract in clonedEntityDto.OrganogramAreaContracts)
            {
                await organogramSynchronizationSubservice.PublishCreateOrganogramAreaEvent(organogramContract, organogramContract.Id.Value, organogramContract.MissionId, organogramContract.DateCreated.Value, siteId);
            }

            foreach (var organogramContract in clonedEntityDto.UpdateOrganogramAreaContracts)
            {
                await organogramSynchronizationSubservice.PublishEditOrganogramAreaEvent(organogramContract, organogramContract.Id.Value, organogramContract.MissionId, organogramContract.DateModified.Value, siteId);
            }

            foreach (var damageContract in clonedEntityDto.DamageContracts)
            {
                await damageSynchronizationSubservice.PublishCreateDamageEvent(damageContract, damageContract.Id.Value, missionId, damageContract.DateCreated.Value, siteId);
            }
        }

        /// <summary>
        /// Same pattern for enforcement data: area creates, area edits, contacts, then tasks. Area
        /// events take MissionId from each contract; contacts and tasks use the missionId argument,
        /// and tasks also need a non-null OrganogramAreaId.
        /// </summary>
        private async Task SynchronizeEnforcementAreaData(ClonedEntityDto clonedEntityDto, Guid missionId, Guid siteId)
        {
            foreach (var enforcementContract in clonedEntityDto.EnforcementAreaContracts)
            {
                await organogramSynchronizationSubservice.PublishCreateEnforcementEvent(enforcementContract, enforcementContract.Id.Value, enforcementContract.MissionId, enforcementContract.DateCreated.Value, siteId);
            }

            foreach (var enforcementContract in clonedEntityDto.UpdateEnforcementAreaContracts)
            {
                await organogramSynchronizationSubservice.PublishEditEnforcementEvent(enforcementContract, enforcementContract.Id.Value, enforcementContract.MissionId, enforcementContract.DateModified.Value, siteId);
            }

            foreach (var enforcementContact in clonedEntityDto.EnforcementContactContracts)
            {
                await organogramSynchronizationSubservice.PublishAddEnforcementContact(enforcementContact, enforcementContact.Id.Value, missionId, enforcementContact.DateCreated.Value, siteId);
            }

            foreach (var enforcementTask in clonedEntityDto.EnforcementTaskContracts)
            {
                await organogramSynchronizationSubservice.PublishAddEnfrocementTask(enforcementTask.OrganogramAreaId.Value, enforcementTask, enforcementTask.Id.Value, missionId, enforcementTask.DateCreated.Value, siteId);
            }
        }

        /// <summary>
        /// Takes the first organogram area of Type 1 for the command-area fields and the first of
        /// Type 2 for the dispatch-area fields. A missing area falls back to Guid.Empty and the
        /// current UTC time; for example, with only a Type 1 area, DispatchAreaId is Guid.Empty.
        /// The remaining fields are copied from the template mission.
        /// </summary>
        private MissionInfoDto CreateMissionInfoDto(ClonedEntityDto clonedEntityDto, DomainModel.Entitites.Mission mission)
        {
            var commandArea = clonedEntityDto.OrganogramAreaContracts.FirstOrDefault(x => x.Type == 1);
            var dispatchArea = clonedEntityDto.OrganogramAreaContracts.FirstOrDefault(x => x.Type == 2);

            return new MissionInfoDto()
            {
                CommandAreaId = commandArea?.Id ?? Guid.Empty,
                CommandAreaDateCreated = commandArea?.DateCreated ?? DateTime.UtcNow,
                DispatchAreaId = dispatchArea?.Id ?? Guid.Empty,
                DispatchAreaDateCreated = dispatchArea?.DateCreated ?? DateTime.UtcNow,
                Id = mission.Id,
                GlobalYearId = mission.GlobalYearId,
                SiteId = mission.SiteId,
                CreatorUserId = mission.CreatorUserId
            };
        }

        /// <summary>
        /// Applies a mission template to create a new mission. Unless IgnoreResourceUsage is set,
        /// it first checks whether any of the template's resources is already used by a mission
        /// and, if so, returns a failure listing them without changing anything. On success the
        /// message field carries the new mission's id as a string.
        /// </summary>
        public async Task<UseMissionTemplateResultContract> UseMissionTemplate(UseMissionTemplateContract contract)
        {
            if (!contract.IgnoreResourceUsage)
            {
                // Only resources not soft-deleted are checked; the Resource include makes
                // item.Resource available for the returned tuples.
                var missionresources = await missionResourceRepository.GetMany(mr => mr.MissionId == contract.TemplateId &&
                                                                                     mr.DeleteDate == null,
                                                                                    new[] { "Resource" }).ToListAsync();

                var usgaelist = new List<Tuple<DomainModel.Entitites.Resource, GetResourceUsageContract>>();
                foreach (var item in missionresources)
                {
                    // One usage query per template resource, run one after another.
                    var usgae = await resourceQueryingService.GetUsageInformation(item.ResourceId,
                                                                                  item.ResourceGroupTemplateId,
                                                                                  null,
                                                                                  null);

                    // A resource counts as conflicting only when its usage lists at least one
                    // mission.
                    if (usgae.Missions.Any())
                    {
                        usgaelist.Add(new Tuple<DomainModel.Entitites.Resource, GetResourceUsageContract>(item.Resource, usgae));
                    }
                }

                if (usgaelist.Count > 0)
                {
                    // Early return before the transaction scope is opened, so nothing is cloned;
                    // the caller gets the conflicting resources with their usage details.
                    return new UseMissionTemplateResultContract(false, usgaelist, "");
                }
            }

            var cloneConfiguration = CloneConfigurationDto.MissionTemplateCloneConfiguration;
            ClonedEntityDto clonedEntityDto = new ClonedEntityDto();
            using (var scope = dataContextProvider.CreateTransactionScope())
            {
                await missionTemplateSubservice.UseMissionTemplate(contract.TemplateId, clonedEntityDto);
                // A null parent id is passed to UseTemplate. This path publishes only through
                // UseTemplate's TryRunSynchronizationForNewMission call and sends no change
                // notification.
                await UseTemplate(clonedEntityDto, cloneConfiguration, null);
                await scope.CommitAsync();
            }
            return new UseMissionTemplateResultContract(true, null, clonedEntityDto.ClonedMission.CloneId.ToString());
        }

        /// <summary>
        /// Copies a simplified template into an existing mission under the given parent. After the
        /// commit, SynchronizeUseTemplate publishes the copied data, using the mission returned by
        /// the subservice for its SiteId.
        /// </summary>
        public async Task<OperationResultContract> UseOrganogramTemplate(UseTemplateContract useTemplateContract)
        {
            var cloneConfiguration = CloneConfigurationDto.OrganogramTemplateCloneConfiguration;
            ClonedEntityDto clonedEntityDto = new ClonedEntityDto();
            using (var scope = dataContextProvider.CreateTransactionScope())
            {
                var useMissionTemplate = await missionTemplateSubservice.UseSimplifiedMissionTemplate(useTemplateContract.TemplateId, useTemplateContract.MissionId, clonedEntityDto);
                await UseTemplate(clonedEntityDto, cloneConfiguration, useTemplateContract.ParentId);
                await scope.CommitAsync();
                await SynchronizeUseTemplate(clonedEntityDto, useMissionTemplate);
            }
            return new OperationResultContract(true, "");
        }



        /// <summary>
        /// Runs the clone steps one after another on the same dto: organogram, resources, maps,
        /// then CRM shifts. Unlike UseTemplate it does not copy input forms or run mission
        /// synchronization; for a created template that happens after commit in
        /// SynchronizeCreateTemplate.
        /// </summary>
        private async Task CreateTemplate(ClonedEntityDto clonedEntity, CloneConfigurationDto cloneConfiguration)
        {
            await organogramTemplateSubservice.CreateTemplate(clonedEntity, cloneConfiguration);
            await resourceTemplateSubservice.CloneResources(clonedEntity, cloneConfiguration, true);
            await mapTemplateSubservice.CloneMaps(clonedEntity, cloneConfiguration);
            await crmShiftScheduleTemplateSubservice.CloneCrmShifts(clonedEntity, cloneConfiguration);
        }

        /// <summary>
        /// Same clone steps as CreateTemplate, plus input forms and mission synchronization for the
        /// new clone. All of it runs inside the caller's transaction scope, before the commit.
        /// </summary>
        private async Task UseTemplate(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration, Guid? parentId)
        {
            await organogramTemplateSubservice.UseTemplate(clonedEntityDto, cloneConfiguration, parentId);
            await resourceTemplateSubservice.CloneResources(clonedEntityDto, cloneConfiguration, true);
            await mapTemplateSubservice.CloneMaps(clonedEntityDto, cloneConfiguration);
            await crmShiftScheduleTemplateSubservice.CloneCrmShifts(clonedEntityDto, cloneConfiguration);
            await CloneInputForms(clonedEntityDto, cloneConfiguration);
            await missionSynchronizationSubservice.TryRunSynchronizationForNewMission(clonedEntityDto.ClonedMission.CloneId, true);
        }

        /// <summary>
        /// Templates of the given categories that are not deleted; the search text, when given, is
        /// matched against keyword, detail and description.
        /// </summary>
        private IQueryable<DomainModel.Entitites.Mission> GetTemplatesQuery(MissionCategoryEnum[] categories, GetMissionSearchContract missionSearchContract)
        {
            // Loading CreatorUser lets the projections read x.CreatorUser.Name.
            var query = missionRepository.GetMany(x => categories.Contains(x.MissionCategory) && x.DeleteDate == null, nameof(DomainModel.Entitites.Mission.CreatorUser));
            var searchText = missionSearchContract?.SearchText;
            // Null or empty search text leaves the query unfiltered.
            if (!string.IsNullOrEmpty(searchText))
            {
                // A row matches when any one of the three fields contains the text.
                query = query.Where(x => x.AlarmKeyword.Contains(searchText) || x.AlarmDetail.Contains(searchText) || x.Description.Contains(searchText));
            }
            return query;
        }

        /// <summary>
        /// Joins the non-empty keyword, detail and description with ", " in that order; for example
        /// keyword "A", empty detail and description "C" give "A, C".
        /// </summary>
        private static string GetMissionTemplateName(DomainModel.Entitites.Mission templateMission)
        {
            var names = new List<string>();
            if (!string.IsNullOrEmpty(templateMission.AlarmKeyword))
            {
                names.Add(templateMission.AlarmKeyword);
            }
            if (!string.IsNullOrEmpty(templateMission.AlarmDetail))
            {
                names.Add(templateMission.AlarmDetail);
            }
            if (!string.IsNullOrEmpty(templateMission.Description))
            {
                names.Add(templateMission.Description);
            }

            // Aggregate without a seed throws on an empty sequence, so the all-empty case returns
            // "" here first.
            if (names.Count == 0)
            {
                return "";
            }

            return names.Aggregate((p, q) => p + ", " + q);
        }

        /// <summary>
        /// Pass-through to the organogram subservice; its rules decide the result.
        /// </summary>
        public async Task<bool> ValidateTemplateDepartments(Guid templateId)
        {
            return await organogramTemplateSubservice.ValidateTemplateDepartments(templateId);
        }

        /// <summary>
        /// Returns the subservice's result unchanged and announces an Add only when it succeeded
        /// and reports an id.
        /// </summary>
        public async Task<AddOperationResultContract> DuplicateTemplate(Guid? id)
        {
            var result = await missionTemplateSubservice.DuplicateTemplate(id);

            if (result.Success && result.Id is not null)
            {
                await missionTemplateChangeNotifier.Notify(new MissionTemplateChangeEvent()
                {
                    ActionType = ActionTypeEnum.Add,
                    TemplateIds = new List<Guid>() { result.Id.Value },
                });
            }

            return result;
        }

        /// <summary>
        /// A given id means an existing template was saved, so the event is an Update; a null id
        /// means a new one was created and the event is an Add. Nothing is announced on failure or
        /// when no id comes back.
        /// </summary>
        public async Task<AddOperationResultContract> SaveTemplateDetails(Guid? id, SimulationDetailsContract simulationDetailsContract)
        {
            var result = await missionTemplateSubservice.SaveTemplateDetails(id, simulationDetailsContract);

            if (result.Success && result.Id is not null)
            {
                await missionTemplateChangeNotifier.Notify(new MissionTemplateChangeEvent()
                {
                    ActionType = id is not null ? ActionTypeEnum.Update : ActionTypeEnum.Add,
                    TemplateIds = new List<Guid>() { result.Id.Value },
                });
            }

            return result;
        }

        /// <summary>
        /// Always loads every alarm keyword, alarm detail and district for the form's lookup lists,
        /// then fills the form from the stored template when MissionId is set, or with defaults
        /// otherwise.
        /// </summary>
        public async Task<GetSimulationDetailsContract> GetMissionTemplate(GetSimulationDetailsSearchContract simulationDetailsSearchContract)
        {
            var alarmKeywords = await GetAlarmKeywords();
            var alarmDetails = await GetAlarmDetails();
            var districts = await districtRepository.GetAll()
                .ToListAsync();

            if (simulationDetailsSearchContract.MissionId.HasValue)
            {
                return await GetExistingTemplateDetailsContract(simulationDetailsSearchContract, alarmKeywords, alarmDetails, districts);
            }
            else
            {
                return await GetEmptyTemplateDetailsContract(alarmKeywords, alarmDetails, districts); //for today
            }
        }

        /// <summary>
        /// Projects in the query, so only Id and Name are read from the database.
        /// </summary>
        private Task<List<AlarmDetailContract>> GetAlarmDetails()
        {
            return alarmDetailRepository.GetAll()
                .Select(a => new AlarmDetailContract
                {
                    Id = a.Id,
                    Name = a.Name,
                })
                .ToListAsync();
        }

        /// <summary>
        /// Projects keyword fields in the query; no ordering or filtering is applied.
        /// </summary>
        private Task<List<AlarmKeywordContract>> GetAlarmKeywords()
        {
            return alarmKeywordRepository.GetAll()
                .Select(a => new AlarmKeywordContract
                {
                    Id = a.Id,
                    Name = a.Name,
                    Keyword = a.Keyword,
                    MissionType = a.MissionType,
                    IsLifeInDanger = a.IsLifeInDanger,
                })
                .ToListAsync();
        }

        /// <summary>
        /// Fills the details form from a stored mission. The mission must exist, because a null
        /// result from GetFirstOrDefaultAsync is dereferenced below.
        /// </summary>
        private async Task<GetSimulationDetailsContract> GetExistingTemplateDetailsContract(
            GetSimulationDetailsSearchContract simulationDetailsSearchContract,
            List<AlarmKeywordContract> alarmKeywords,
            List<AlarmDetailContract> alarmDetails,
            List<District> districts)
        {
            var missionSimulation = await missionRepository.GetFirstOrDefaultAsync(s => s.Id == simulationDetailsSearchContract.MissionId);
            // For a duplication, counts every mission whose keyword contains this keyword,
            // including the source itself, with no category or deletion filter, and uses the count
            // as a suffix. For example, existing "Fire" and "Fire(1)" give a count of 2 and the
            // keyword "Fire(2)"; without duplication the suffix is empty.
            int countPostfix = simulationDetailsSearchContract.Duplication
                ? await missionRepository.GetMany(m => m.AlarmKeyword.Contains(missionSimulation.AlarmKeyword)).CountAsync()
                : 0;
            // The day count is at least 1, so a duration of zero whole days is shown as 1 day,
            // with the remainder in Hours.
            int days = Math.Max(MissionSimulationDateTimeHelper.GetDurationTotalDays(missionSimulation), 1);
            // Keyword is assigned through missionSimulation.AlarmKeyword, so the loaded entity
            // also holds the suffixed keyword; this method saves nothing itself. Stored minute
            // limits are converted to hours, and a null SimulationStartDate becomes
            // default(DateTime).
            return new GetSimulationDetailsContract
            {
                AlarmKeywords = alarmKeywords,
                AlarmDetails = alarmDetails,
                Districts = districts
                    .Select(s => new DistrictContract
                    {
                        Id = s.Id,
                        Name = s.Name,
                    })
                    .ToList(),
                AlarmDetail = missionSimulation.AlarmDetail,
                Keyword = missionSimulation.AlarmKeyword = missionSimulation.AlarmKeyword + (simulationDetailsSearchContract.Duplication ? $"({countPostfix})" : ""),
                DistrictId = missionSimulation.DistrictId,
                Definition = missionSimulation.AlarmDefinition,
                Description = missionSimulation.Description,
                Hours = MissionSimulationDateTimeHelper.GetDurationRestHours(missionSimulation),
                Days = days,
                StartDateTime = missionSimulation.SimulationStartDate.GetValueOrDefault(),
                MaxTimeFire = DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeFireInMinutes),
                MaxTimeUsar = DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeUsarInMinutes),
                MaxTimeEMS = DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeEMSInMinutes),
                MaxTimePolice = DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimePoliceInMinutes),
                MaxTimeArmy = DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeArmyInMinutes),
                MaxTimeOther = DateTimeHelper.ConvertMinutesToHours(missionSimulation.MaxTimeOtherInMinutes),
                MapAddress = missionSimulation.MapAddress,
                MapLatitude = missionSimulation.MapLatitude,
                MapLongitude = missionSimulation.MapLongitude,
                ElsMissionType = missionSimulation.ElsMissionType,
            };
        }

        /// <summary>
        /// Defaults for a new template: start at the current UTC minute, one day and zero hours, an
        /// empty alarm detail, and every maximum time taken from the site setting; keyword,
        /// district and description are left unset.
        /// </summary>
        private async Task<GetSimulationDetailsContract> GetEmptyTemplateDetailsContract(List<AlarmKeywordContract> alarmKeywords, List<AlarmDetailContract> alarmDetails, List<District> districts)
        {
            int maxMissionTime = await GetMaxMissionTime();
            return new GetSimulationDetailsContract
            {
                AlarmKeywords = alarmKeywords,
                AlarmDetails = alarmDetails,
                StartDateTime = DateTimeHelper.StartOfMinute(DateTime.UtcNow),
                MaxTimeArmy = maxMissionTime,
                MaxTimeEMS = maxMissionTime,
                MaxTimeFire = maxMissionTime,
                MaxTimeOther = maxMissionTime,
                MaxTimePolice = maxMissionTime,
                MaxTimeUsar = maxMissionTime,
                Hours = 0,
                Days = 1,
                AlarmDetail = string.Empty,
                Districts = districts
                    .Select(s => new DistrictContract
                    {
                        Id = s.Id,
                        Name = s.Name,
                    })
                    .ToList(),
            };
        }

        /// <summary>
        /// The site setting is read as minutes and returned in hours, the same unit the form uses
        /// for the MaxTime fields.
        /// </summary>
        private async Task<int> GetMaxMissionTime()
        {
            return DateTimeHelper.ConvertMinutesToHours(await siteSettingsProvider.GetValueAsync(x => x.ResourceMaxMissionTime));
        }

        /// <summary>
        /// Deletes through the mission service and announces a Delete with the given id only when
        /// the deletion succeeded; the service's result is returned unchanged.
        /// </summary>
        public async Task<OperationResultContract> DeleteOrganogramTemplate(Guid templateId)
        {
            var result = await missionService.DeleteSingle(templateId);

            if (result.Success)
            {
                await missionTemplateChangeNotifier.Notify(new MissionTemplateChangeEvent()
                {
                    ActionType = ActionTypeEnum.Delete,
                    TemplateIds = new List<Guid>() { templateId },
                });
            }

            return result;
        }

        /// <summary>
        /// Copies every input form of the source mission to the clone: each copy is made according
        /// to the configured clone type, then gets the clone's MissionId and a new Id before being
        /// added through the repository inside the caller's transaction.
        /// </summary>
        private async Task CloneInputForms(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
        {
            var originalInputForms = await inputFormsRepository.GetMany(x => x.MissionId == clonedEntityDto.ClonedMission.SourceId)
                                                           .ToListAsync();

            foreach (var inputForm in originalInputForms)
            {
                var clonedShift = EntityCloningHelper.Clone(cloneConfiguration.CloneType, inputForm);

                clonedShift.MissionId = clonedEntityDto.ClonedMission.CloneId;
                clonedShift.Id = Guid.NewGuid();
                Guid Id = await inputFormsRepository.AddAsync(clonedShift);
            }
        }
    }
}
