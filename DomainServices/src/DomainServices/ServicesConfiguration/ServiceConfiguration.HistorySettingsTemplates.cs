using Common.Attributes;
using Common.Logging;
using MiviZo.SmartSenseRescueClient;
using DomainModel;
using DomainModel.History.LandmarkObject;
using DomainModel.Interfaces;
using DomainServices.Interfaces.Administration;
using DomainServices.Interfaces.Administration.CsvImport;
using DomainServices.Interfaces.Attachments;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.ObjectManagement.History;
using DomainServices.Interfaces.Settings;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Simulation.Scheduler;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Interfaces.Templates;
using DomainServices.Interfaces.Templates.CheckList;
using DomainServices.Interfaces.Templates.CrmShift;
using DomainServices.Interfaces.Templates.Map;
using DomainServices.Interfaces.Templates.Message;
using DomainServices.Interfaces.Templates.Mission;
using DomainServices.Interfaces.Templates.MissionShareConfiguration;
using DomainServices.Interfaces.Templates.Organogram;
using DomainServices.Interfaces.Templates.Resource;
using DomainServices.Interfaces.Templates.Victim;
using DomainServices.Services.Administration;
using DomainServices.Services.Administration.CsvImport;
using DomainServices.Services.Attachments;
using DomainServices.Services.DataLakeConfiguration;
using DomainServices.Services.ObjectManagement.History;
using DomainServices.Services.Security;
using DomainServices.Services.Settings;
using DomainServices.Services.Simulation;
using DomainServices.Services.Simulation.Scheduler;
using DomainServices.Services.Simulation.SimulationTemplate;
using DomainServices.Services.Templates;
using DomainServices.Services.Templates.CheckList;
using DomainServices.Services.Templates.Map;
using DomainServices.Services.Templates.Message;
using DomainServices.Services.Templates.Mission;
using DomainServices.Services.Templates.MissionShareConfiguration;
using DomainServices.Services.Templates.Organogram;
using DomainServices.Services.Templates.Resource;
using DomainServices.Services.Templates.Victim;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.AppSettings.Types;
using DomainServices.Settings.Departments;
using DomainServices.Settings.Departments.Types;
using DomainServices.Settings.Logging;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using DomainServices.Settings.Users;
using DomainServices.Settings.Users.Types;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using System;

namespace DomainServices.ServicesConfiguration
{
    public static partial class ServiceConfiguration
    {

        //***************
        // Private methods
        //***************
        private static void AddHistory(this IServiceCollection services)
        {
            services.AddScoped<ILogHistoryProvider, LogHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectBasicHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectFireDepartmentHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectContactHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectPreventiveFPHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectHazardHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectDocumentHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectRescueWardHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectRescueHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectPreventiveFPDistributorHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectHazardInnerItemHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectFireDepartmentOtherItemHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectContactEntryHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, LandmarkObjectContactIncidentPersonHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, DomainModel.History.VictimHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, History.VictimParametersHistoryProvider>();
            services.AddScoped<ILandmarkObjectHistoryService, LandmarkObjectHistoryService>();
            services.AddScoped<ILandmarkObjectHistoryItemService, LandmarkObjectHistoryItemService>();

            services.AddScoped<ILogEntityHistoryProvider, DomainModel.History.MissionHistoryProvider>();
            services.AddScoped<ILogEntityHistoryProvider, DomainModel.History.MissionResourceHistoryProvider>();
        }

        private static void AddSimulation(this IServiceCollection services)
        {
            services.AddScoped<IStorybookService, StorybookService>();
            services.AddScoped<ISimulationTemplateDetailsService, SimulationTemplateDetailsService>();
            services.AddScoped<ISimulationTemplateRunService, SimulationTemplateRunService>();
            services.AddScoped<ISimulationTemplateCloneItemService, SimulationTemplateCloneItemService>();
            services.AddScoped<ISimulationTemplateService, SimulationTemplateService>();
            services.AddScoped<ISimulationTemplateSubservice, SimulationTemplateSubservice>();
            services.AddScoped<ISimulationTemplateItemSubservice, SimulationTemplateItemSubservice>();
            services.AddScoped<ISimulationTemplateItemAddService, SimulationTemplateItemAddService>();
            services.AddScoped<ISimulationTemplateItemEditService, SimulationTemplateItemEditService>();
            services.AddScoped<ISimulationTemplateItemDeleteService, SimulationTemplateItemDeleteService>();
            services.AddScoped<ISimulationTemplateValidationService, SimulationTemplateValidationService>();
            services.AddScoped<ISimulationMessageAttachmentService, SimulationMessageAttachmentService>();

            services.AddScoped<ISimulationSchedulerValidationService, SimulationSchedulerValidationService>();
            services.AddScoped<ISimulationSchedulerValidationDataLoadingService, SimulationSchedulerValidationDataLoadingService>();
            services.AddScoped<ISimulationSchedulerDateSetterService, SimulationSchedulerDateSetterService>();
            services.AddScoped<ISimulationSchedulerService, SimulationSchedulerService>();
            services.AddScoped<ISimulationTimerService, SimulationTimerService>();
            services.AddScoped<ISimulationWeatherService, SimulationWeatherService>();
        }

        private static void AddCsvImporting(this IServiceCollection services)
        {
            services.AddScoped<ICsvConfigurationService, CsvConfigurationService>();
            services.AddScoped<ICsvImportEntityFieldsLoaderService, CsvImportEntityFieldsLoaderService>();
            services.AddScoped<ICsvImportFileLoaderService, CsvImportFileLoaderService>();
            services.AddScoped<ICsvImportService, CsvImportService>();

            services.AddScoped<IDefaultEnumValueSetterService, DefaultEnumValueSetterService>();
            services.AddScoped<IFormInputContractCustomCastService, FormInputContractCustomCastService>();
            services.AddScoped<ICsvHelperExceptionStore, CsvHelperExceptionStore>();
            services.AddScoped<ICsvAttachmentMemoryStreamProvider, CsvAttachmentMemoryStreamProvider>();
            services.AddScoped<ICsvImportUniquenessValidationService, CsvImportUniquenessValidationService>();
        }

        private static void AddSiteSettings(this IServiceCollection services)
        {
            services.AddScoped<ISiteSettingsProvider, SiteSettingsProvider>();
            services.AddScoped<SiteSettings>();

            services.AddScoped(typeof(DatabaseSiteSetting<>));

            services.AddScoped<DepartmentsUsageEnabledSetting>();
            services.AddScoped<ResourceMaxMissionTimeSetting>();
            services.AddScoped<AddMapToCreatedMissionSetting>();
            services.AddScoped<AutoGeneratedMapNameSetting>();
            services.AddScoped<TetraControlDatabaseSetting>();
            services.AddScoped<IgnisACPDatabaseSettings>();
            services.AddScoped<IgnisACPStateDatabaseSettings>();
            services.AddScoped<EncryptedStringSetting>();
            services.AddScoped<OpenLastMissionSetting>();
            services.AddScoped<DefaultMapDatabaseSiteSetting>();
            services.AddScoped<DeleteLockedMissionsDatabaseSetting>();
            services.AddScoped<DisableCommentsWhenAddingMessageSetting>();
            services.AddScoped<FilterELSMissionsByDepartmentSetting>();
            services.AddScoped<SendOrganogramResourceMessagesViaEmailSetting>();
            services.AddScoped<ShowOnlyOwnDepartmentUnitsSetting>();
            services.AddScoped<BranemexStatusSetting>();
            services.AddScoped<BranemexStatusDatabaseSetting>();
            services.AddScoped<IsInitialDataAlreadySelectedSetting>();
            services.AddScoped<LandmarkObjectDatabaseSettings>();
            services.AddScoped<ActiveDirectoryCacheRefreshAgentDatabaseSetting>();
            services.AddScoped<ActiveDirectoryDatabaseSetting>();
            services.AddScoped<ExternalIdentityProviderDatabaseSettings>();
            services.AddScoped<ReportLogoIdSetting>();

            services.AddScoped(typeof(DatabaseAppSetting<>));
            services.AddScoped<ReportDataDatabaseSettings>();

            services.AddScoped<IAppSettingsProvider, AppSettingsProvider>();
            services.AddScoped<ILoggingSettingsProvider, LoggingSettingsProvider>();
            services.AddScoped<AppSettings>();

            services.AddScoped<LoggingAppSettings>();
            services.AddScoped<BranemexLiveTubAnalysisUrlAppSettings>();
            services.AddScoped<RabbitMqResetAppSettings>();
            services.AddScoped<BranemexLiveVideoProcessorUrlAppSettings>();
            services.AddScoped<StartInFullScreenSetting>();
            services.AddScoped<EnableVirusScanSetting>();

            services.AddScoped<MaxInvalidLoginAttemptsAppSettings>();
            services.AddScoped<ISSRUrlsProvider, SSRUrlsProvider>();
            services.AddScoped<ElsCleanerAppSettings>();
            services.AddScoped<MissionArchiveAppSettings>();

            services.AddScoped<EmailFooterDatabaseSetting>();
            services.AddScoped<BlockedFileExtensionsSetting>();
            services.AddScoped<MaximumAttachmentSizeFromLocalDriveDatabaseSetting>();
            services.AddScoped<SetIxradexLVSModeSetting>();
            services.AddScoped<SetDefaultOrganogramSetting>();
            services.AddScoped<MapHistoryResourceSetting>();
            
            services.AddScoped<DataLakeConfigurationAppSettings>();
            services.AddSingleton<IDataLakeConfigurationChangeNotifier, DataLakeConfigurationChangeNotifier>();
            services.AddScoped<IDataLakeConfigurationReader, DataLakeConfigurationReader>();
        }

        private static void AddUserSettings(this IServiceCollection services)
        {
            services.AddScoped<IUserSettingsProvider, UserSettingsProvider>();
            services.AddScoped<UserSettings>();

            services.AddScoped(typeof(DatabaseUserSetting<>));

            services.AddScoped<DatabaseUserUiLanguageSetting>();
            services.AddScoped<UserLastMissionIdSetting>();
            services.AddScoped<UserTryOpenLastMissionSetting>();
        }

        private static void AddDepartmentSettings(this IServiceCollection services)
        {
            services.AddScoped<IDepartmentSettingsProvider, DepartmentSettingsProvider>();
            services.AddScoped<DepartmentSettings>();

            services.AddScoped(typeof(DatabaseDepartmentSetting<>));
        }

        private static void AddTemplates(this IServiceCollection services)
        {
            services.AddScoped<ITemplateServiceFacade, TemplateServiceFacade>();

            services.AddScoped<IMissionTemplateSubservice, MissionTemplateSubservice>();
            services.AddScoped<IOrganogramTemplateSubservice, OrganogramTemplateSubservice>();
            services.AddScoped<IOrganogramTemplateMissionSubservice, OrganogramTemplateMissionSubservice>();
            services.AddScoped<IDamageTemplateSubservice, DamageTemplateSubservice>();
            services.AddScoped<IEnforcementContactsTemplateSubservice, EnforcementContactsTemplateSubservice>();
            services.AddScoped<IOrganogramTemplateHistorySubservice, OrganogramTemplateHistorySubservice>();
            services.AddScoped<IEnforcementTaskTemplateSubservice, EnforcementTaskTemplateSubservice>();
            services.AddScoped<IResourceTemplateSubservice, ResourceTemplateSubservice>();
            services.AddScoped<ICrmShiftScheduleTemplateSubservice, CrmShiftScheduleTemplateSubservice>();
            services.AddScoped<IVictimTemplateSubservice, VictimTemplateSubservice>();
            services.AddScoped<IMapTemplateSubservice, MapTemplateSubservice>();
            services.AddScoped<IMessageTemplateSubservice, MessageTemplateSubservice>();
            services.AddScoped<ICheckListTemplateSubservice, CheckListTemplateSubservice>();
            services.AddScoped<IResourceDeviceTemplateSubservice, ResourceDeviceTemplateSubservice>();
            services.AddScoped<IMissionShareConfigurationTemplateSubservice, MissionShareConfigurationTemplateSubservice>();
        }

        /// <summary>
        /// Adds service integrations
        /// </summary>
        /// <param name="services">The service collection</param>
        private static void AddIntegrations(this IServiceCollection services)
        {
            services.AddSmartSenseRescueClient();
        }

        internal class LazyService<T> : Lazy<T> where T : class
        {
            public LazyService(IServiceProvider provider)
                : base(() => provider.GetRequiredService<T>())
            {
            }
        }
    }
}
