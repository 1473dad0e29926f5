/*
 * Starts a simulation run by copying a template mission into a new simulation mission and cloning
 * the chosen parts of the template into it, all inside one transaction scope. Run loads the
 * template, clones the mission with the current user as creator and works out the time offset
 * between the template start and the requested start. The old and new mission ids, the chosen
 * flags and the offset are packed into two DTOs that each clone subservice receives. Run then adds
 * an unstarted timer, clones storybook, organogram, resources, map and CRM shifts as selected,
 * runs mission synchronization, clones map elements and commits. GetSimulationRunInformation
 * supplies default run settings for a caller to adjust before calling Run.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Interfaces.Templates.CrmShift;
using DomainServices.Interfaces.Templates.Map;
using DomainServices.Interfaces.Templates.Organogram;
using DomainServices.Interfaces.Templates.Resource;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel.Helpers;
using NLog;

namespace DomainServices.Services.Simulation.SimulationTemplate
{
    public class SimulationTemplateRunService : ISimulationTemplateRunService
    {
        private readonly ICrmShiftScheduleTemplateSubservice crmShiftScheduleTemplateSubservice;
        private readonly IResourceTemplateSubservice resourceTemplateSubservice;
        private readonly IOrganogramTemplateSubservice organogramTemplateSubservice;
        private readonly IMapTemplateSubservice mapTemplateSubservice;
        private readonly ISimulationTemplateCloneItemService simulationTemplateCloneItemService;
        private readonly IRepository<Mission> missionRepository;
        private readonly IUserSessionManager userSessionManager;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IMissionYearCalculationSubservice missionYearCalculationSubservice;
        private readonly IMissionSynchronizationSubservice missionSynchronizationSubservice;
        private readonly IRepository<SimulationTimer> simulationTimerRepository;
        
        public SimulationTemplateRunService(ICrmShiftScheduleTemplateSubservice crmShiftScheduleTemplateSubservice,
            IResourceTemplateSubservice resourceTemplateSubservice,
            IOrganogramTemplateSubservice organogramTemplateSubservice,
            IMapTemplateSubservice mapTemplateSubservice,
            ISimulationTemplateCloneItemService simulationTemplateCloneItemService,
            IRepository<Mission> missionRepository,
            IUserSessionManager userSessionManager,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IMissionYearCalculationSubservice missionYearCalculationSubservice,
            IMissionSynchronizationSubservice missionSynchronizationSubservice,
            IRepository<SimulationTimer> simulationTimerRepository)
        {
            this.crmShiftScheduleTemplateSubservice = crmShiftScheduleTemplateSubservice;
            this.resourceTemplateSubservice = resourceTemplateSubservice;
            this.organogramTemplateSubservice = organogramTemplateSubservice;
            this.mapTemplateSubservice = mapTemplateSubservice;
            this.simulationTemplateCloneItemService = simulationTemplateCloneItemService;
            this.missionRepository = missionRepository;
            this.userSessionManager = userSessionManager;
            this.dataContextProvider = dataContextProvider;
            this.missionYearCalculationSubservice = missionYearCalculationSubservice;
            this.missionSynchronizationSubservice = missionSynchronizationSubservice;
            this.simulationTimerRepository = simulationTimerRepository;
        }

        public async Task<AddOperationResultContract> Run(Guid id, RunSimulationContract runSimulationContract)
        {
            // Every write below happens in this scope; CommitAsync is reached only if all steps
            // finish, and an exception skips it while finally still disposes the scope.
            var scope = dataContextProvider.CreateTransactionScope();
            try
            {
                var missionSimulation = await missionRepository.GetSingleOrDefaultAsync(s => s.Id == id);
                var clonedMissionId = await CloneMission(runSimulationContract, missionSimulation);
                // The offset is taken from the loaded template and passed to each clone step
                // inside cloneConfiguration.
                var offset = CalculateOffset(missionSimulation, runSimulationContract);
                var clonedEntity = GetClonedEntityDto(id, clonedMissionId);
                var cloneConfiguration = GetCloneConfigurationDto(runSimulationContract, offset);
                // Each run gets its own timer tied to the new mission, with zero elapsed ticks and
                // not yet started.
                var timer = new SimulationTimer
                {
                    MissionId = clonedMissionId,
                    ElapsedTimeTicks = 0,
                    IsStarted = false,
                    TimerStartDate = null,
                };
                await simulationTimerRepository.AddAsync(timer);
                // Each clone step below checks its own flag in the run contract and does nothing
                // when that part is not selected.
                await CloneStorybook(runSimulationContract, clonedEntity, cloneConfiguration);
                await CloneOrganogram(runSimulationContract, clonedEntity, cloneConfiguration);
                await CloneResources(runSimulationContract, clonedEntity, cloneConfiguration);
                await CloneMap(runSimulationContract, clonedEntity, cloneConfiguration);
                await CloneCrmShifts(runSimulationContract, clonedEntity, cloneConfiguration);
                // Synchronization of the new mission runs after the main clone steps and before
                // the map elements.
                await missionSynchronizationSubservice.TryRunSynchronizationForNewMission(clonedMissionId);
                // Map elements are cloned in a separate step after the maps and after
                // synchronization, and are gated by the same Map flag.
                await CloneMapElements(runSimulationContract, clonedEntity, cloneConfiguration);
                await scope.CommitAsync();
                // Success returns the new mission id, not the template id.
                return new AddOperationResultContract(clonedMissionId, true);
            }
            finally
            {
                scope?.Dispose();
            }
        }

        /// <summary>
        /// The offset is the requested start minus the template's SimulationStartDate; e.g. a
        /// template starting at 08:00 that is run from 14:00 on the same day gives +6 h. A missing
        /// template start counts as the default DateTime, which gives a very large offset.
        /// </summary>
        private TimeSpan CalculateOffset(Mission mission, RunSimulationContract runSimulationContract)
        {
            return runSimulationContract.StartDateTime.Subtract(mission.SimulationStartDate.GetValueOrDefault());
        }

        /// <summary>
        /// Returns the id of the new mission, which every later step uses as the clone target.
        /// </summary>
        private async Task<Guid> CloneMission(RunSimulationContract runSimulationContract, Mission missionSimulation)
        {
            var missionCopy = await CreateEntityCopy(missionSimulation);
            // The copy becomes a simulation mission; its year is worked out for that category from the
            // new start date.
            missionCopy.MissionCategory = MissionCategoryEnum.Simulation;
            missionCopy.SimulationStartDate = runSimulationContract.StartDateTime;
            missionCopy.StartDate = runSimulationContract.StartDateTime;
            missionCopy.YearId = await missionYearCalculationSubservice.CalculateMissionYearId(
                runSimulationContract.StartDateTime,
                MissionCategoryEnum.Simulation);
            // GlobalYearId is set to the same year as YearId.
            missionCopy.GlobalYearId = missionCopy.YearId;

            return await missionRepository.AddAsync(missionCopy);
        }

        private async Task CloneStorybook(RunSimulationContract runSimulationContract, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
        {
            // The storybook flag is checked only here; it is not part of the clone configuration.
            if (runSimulationContract.Storybook)
            {
                await simulationTemplateCloneItemService.CloneSimulationItems(clonedEntityDto, cloneConfiguration);
            }
        }

        private async Task CloneResources(RunSimulationContract runSimulationContract, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
        {
            if (runSimulationContract.Resources)
            {
                await resourceTemplateSubservice.CloneResources(clonedEntityDto, cloneConfiguration, false);
            }
        }

        private async Task CloneOrganogram(RunSimulationContract runSimulationContract, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
        {
            if (runSimulationContract.Organogram)
            {
                // Organogram cloning goes through CreateTemplate, with the same cloned-entity pair
                // and configuration as the other steps.
                await organogramTemplateSubservice.CreateTemplate(clonedEntityDto, cloneConfiguration);
            }
        }

        private async Task CloneCrmShifts(RunSimulationContract runSimulationContract, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
        {
            if (runSimulationContract.CrmShifts)
            {
                await crmShiftScheduleTemplateSubservice.CloneCrmShifts(clonedEntityDto, cloneConfiguration);
            }
        }
        private async Task CloneMap(RunSimulationContract runSimulationContract, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
        {
            if (runSimulationContract.Map)
            {
                await mapTemplateSubservice.CloneMaps(clonedEntityDto, cloneConfiguration);
            }
        }

        private async Task CloneMapElements(RunSimulationContract runSimulationContract, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
        {
            if (runSimulationContract.Map)
            {
                await mapTemplateSubservice.CloneMapElements(clonedEntityDto, cloneConfiguration);
            }
        }

        /// <summary>
        /// The copy is made with CloneTypeEnum.Simulation. The current user and their department
        /// station are then set as creator, so the copy's creator is whoever starts the run, not
        /// the template's creator.
        /// </summary>
        private async Task<Mission> CreateEntityCopy(Mission source)
        {
            var userSession = await userSessionManager.GetCurrentUserSession();
            var clonedMission = EntityCloningHelper.Clone(CloneTypeEnum.Simulation, source);
            clonedMission.CreatorUserId = userSession.UserId;
            clonedMission.CreatorDepartmentId = userSession.DepartmentStationId;

            return clonedMission;
        }

        /// <summary>
        /// These are defaults for a run: the template's own start, its duration split into whole
        /// days and remaining hours, and map, organogram, resources and CRM shifts preselected.
        /// Storybook is not set here.
        /// </summary>
        public async Task<RunSimulationContract> GetSimulationRunInformation(Guid id)
        {
            var missionSimulation = await missionRepository.GetSingleOrDefaultAsync(s => s.Id == id);
            var runSimulationContract = new RunSimulationContract
            {
                StartDateTime = missionSimulation.SimulationStartDate.GetValueOrDefault(),
                Days = MissionSimulationDateTimeHelper.GetDurationTotalDays(missionSimulation),
                Hours = MissionSimulationDateTimeHelper.GetDurationRestHours(missionSimulation),
                Map = true,
                Organogram = true,
                Resources = true,
                CrmShifts = true,
            };

            return runSimulationContract;
        }

        /// <summary>
        /// Carries the four selection flags and the offset to the clone services; storybook
        /// selection is left out because CloneStorybook checks it directly.
        /// </summary>
        private static CloneConfigurationDto GetCloneConfigurationDto(RunSimulationContract runSimulationContract, TimeSpan offset)
        {
            return new CloneConfigurationDto(CloneTypeEnum.Simulation)
            {
                CloneResources = runSimulationContract.Resources,
                CloneMaps = runSimulationContract.Map,
                CloneOrganogramItems = runSimulationContract.Organogram,
                CloneCrmShifts = runSimulationContract.CrmShifts,
                Offset = offset,
            };
        }

        /// <summary>
        /// Pairs the template mission id as source with the new mission id as target; the clone
        /// services receive only this one pair.
        /// </summary>
        private static ClonedEntityDto GetClonedEntityDto(Guid id, Guid clonedMissionId)
        {
            return new ClonedEntityDto
            {
                ClonedMission = new ClonedEntityInfo(id, clonedMissionId),
            };
        }
    }
}
