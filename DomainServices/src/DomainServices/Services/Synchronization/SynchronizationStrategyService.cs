/*
 * Chooses the synchronization strategy that matches the configured synchronization type and builds
 * it with the dependencies it needs. The constructor collects every repository, manager and
 * service that any of the strategies uses. This lets GetSynchronizationStrategy construct any
 * variant directly, with each variant taking only its own subset. Nothing is cached, so each call
 * reads the type again and returns a new strategy instance.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Interfaces.Synchronization.SynchronizationStrategies;
using DomainServices.Services.Synchronization.SynchronizationStrategies;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization;

public class SynchronizationStrategyService : ISynchronizationStrategyService
{
    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    
    private readonly ISynchronizationMasterClientsManager synchronizationMasterClientsManager;
    
    private readonly ISynchronizationMasterMissionsManager synchronizationMasterMissionsManager;
    
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    
    private readonly IRepository<Mission> missionsRepository;
    
    private readonly IRepository<MissionShareConfiguration> missionShareConfigurationRepository;

    private readonly IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository;
    
    private readonly IRepository<SynchronizationMasterClient> synchronizationServerClientRepository;

    private readonly IRepository<DepartmentStation> departmentStationRepository;

    private readonly ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService;

    /// <summary>
    /// Dependencies are only stored here; none is used until a strategy is built.
    /// </summary>
    public SynchronizationStrategyService(ITreeBuilderService<DepartmentStation, DepartmentsContract> treeBuilderService, IRepository<DepartmentStation> departmentStationRepository, ISynchronizationSettingsService synchronizationSettingsService, IRepository<Mission> missionsRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, IRepository<MissionShareConfiguration> missionShareConfigurationRepository, IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository, IRepository<SynchronizationMasterClient> synchronizationServerClientRepository, ISynchronizationMasterMissionsManager synchronizationMasterMissionsManager, ISynchronizationMasterClientsManager synchronizationMasterClientsManager)
    {
        this.treeBuilderService = treeBuilderService;
        this.departmentStationRepository = departmentStationRepository;
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.dataContextProvider = dataContextProvider;
        this.missionsRepository = missionsRepository;
        this.missionShareConfigurationRepository = missionShareConfigurationRepository;
        this.synchronizationMasterClientDepartmentStationRepository = synchronizationMasterClientDepartmentStationRepository;
        this.synchronizationServerClientRepository = synchronizationServerClientRepository;
        this.synchronizationMasterClientsManager = synchronizationMasterClientsManager;
        this.synchronizationMasterMissionsManager = synchronizationMasterMissionsManager;
    }

    public ISynchronizationStrategy GetSynchronizationStrategy()
    {
        var syncType = synchronizationSettingsService.GetSynchronizationType();

        // The cast on the Disabled arm gives the switch expression the type
        // ISynchronizationStrategy, so the other arms, each a different concrete class, convert to
        // it. Full needs the mission and master-client repositories, and Selective needs the
        // missions manager and the settings service. Customizable needs the department tree
        // builder, the department stations, missions, data context, share configurations,
        // client-department links and both managers. Any other enum value throws
        // NotImplementedException, so each new synchronization type needs its own arm here.
        var result = syncType switch
        {
            SynchronizationTypeEnum.Disabled => (ISynchronizationStrategy)new DisabledSynchronizationStrategy(),
            SynchronizationTypeEnum.Full => new FullSynchronizationStrategy(missionsRepository, synchronizationServerClientRepository),
            SynchronizationTypeEnum.Selective => new SelectiveSynchronizationStrategy(synchronizationMasterMissionsManager, synchronizationSettingsService),
            SynchronizationTypeEnum.Customizable => new CustomizableSynchronizationStrategy(treeBuilderService, departmentStationRepository, missionsRepository, dataContextProvider, missionShareConfigurationRepository, synchronizationMasterClientDepartmentStationRepository, synchronizationMasterClientsManager, synchronizationMasterMissionsManager),
            _ => throw new NotImplementedException()
        };

        // Callers get a new strategy on each call, so state held inside a strategy does not carry
        // over between calls.
        return result;
    }
}
