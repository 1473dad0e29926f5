/*
 * Seeds the database with one of three predefined initial data sets and records, as a site
 * setting, that a choice has been made. GetForm offers the three choices, and Save runs the
 * matching seeding routine on the data context inside a transaction scope, commits, then sets the
 * site flag and refreshes role configurations, in that order. The flag can later be read for a
 * given site or for the site of the current session. CheckIfInitialSymbolDataExists reports
 * whether any resource base symbol rows exist. Save and the symbol check share the data context
 * provider, and each opens its own scope on it before calling Get.
 */
using Common;
using Common.Enums;
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Administration.InitialData;
using DomainServices.Contracts.Common;
using Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Administration.InitialData;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using Entitites;
using Framework.DataAccess.DataContext;
using Interfaces.Synchronization.Administration;
using Licensing;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.InitialData;

/// <summary>
/// Implements IInitialDataService; besides the data context, settings, session, role and license
/// collaborators it takes one synchronization subservice and one synchronization event creator per
/// entity kind through constructor injection.
/// </summary>
public class InitialDataService : IInitialDataService
{
    /// <summary>
    /// Source of the DataEntitiesContext; every call to Get in this class is made inside a scope
    /// opened on this same provider, a transaction scope in Save and a shared data context scope in
    /// CheckIfInitialSymbolDataExists.
    /// </summary>
    private IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly ILogger logger;
    /// <summary>
    /// Holds IsInitialDataAlreadySelectedSetting, which Save writes as true and both
    /// IsInitialDataAlreadySelected overloads read back.
    /// </summary>
    private ISiteSettingsProvider siteSettingsProvider;
    /// <summary>
    /// Supplies the authorized current site id that the parameterless IsInitialDataAlreadySelected
    /// overload passes on to the site-specific overload.
    /// </summary>
    private readonly IUserSessionManager userSessionManager;
    
    private readonly ILicenseManager licenseManager;
    
    /// <summary>
    /// Synchronization subservices, one field per entity kind; the constructor stores each of them
    /// as received.
    /// </summary>
    private readonly IRadioChannelSynchronizationSubservice radioChannelSynchronizationSubservice;
    private readonly IOrganogramAbbreviationSynchronizationSubservice organogramAbbreviationSynchronizationSubservice;
    private readonly IAlarmDetailSynchronizationSubservice alarmDetailSynchronizationSubservice;
    private readonly IVictimTriageLocationSynchronizationSubservice victimTriageLocationSynchronizationSubservice;
    private readonly IAlarmKeywordSynchronizationSubservice alarmKeywordSynchronizationSubservice;
    private readonly ICheckListSynchronizationSubservice checkListSynchronizationSubservice;
    private readonly IRoleConfigurationManager roleConfigurationManager;
    private readonly IResourceTypeSynchronizationSubservice resourceTypeSynchronizationSubservice;
    private readonly IResourceViewSynchronizationSubservice resourceViewSynchronizationSubservice;
    private readonly IAbbreviationDescriptionSynchronizationSubservice abbreviationDescriptionSynchronizationSubservice;
    private readonly IMessageTypeSynchronizationSubservice messageTypeSynchronizationSubservice;
    private readonly IPredefinedMessageSynchronizationSubservice predefinedMessageSynchronizationSubservice;
    private readonly IRoleSynchronizationSubservice roleSynchronizationSubservice;
    private readonly ISymbolSynchronizationSubservice symbolSynchronizationSubservice;
    
    /// <summary>
    /// Synchronization event creators, paired by entity kind with the subservices above and
    /// likewise stored as received by the constructor.
    /// </summary>
    private readonly ISymbolSynchronizationEventCreator symbolSynchronizationEventCreator;
    private readonly IResourceTypeSynchronizationEventCreator resourceTypeSynchronizationEventCreator;
    private readonly IResourceViewSynchronizationEventCreator resourceViewSynchronizationEventCreator;
    private readonly IAbbreviationDescriptionSynchronizationEventCreator abbreviationDescriptionSynchronizationEventCreator;
    private readonly IRadioChannelSynchronizationEventCreator radioChannelSynchronizationEventCreator;
    private readonly IOrganogramAbbreviationSynchronizationEventCreator organogramAbbreviationSynchronizationEventCreator;
    private readonly IAlarmDetailSynchronizationEventCreator alarmDetailSynchronizationEventCreator;
    private readonly IVictimTriageLocationSynchronizationEventCreator victimTriageLocationSynchronizationEventCreator;
    private readonly IAlarmKeywordSynchronizationEventCreator alarmKeywordSynchronizationEventCreator;
    private readonly ICheckListSynchronizationEventCreator checkListSynchronizationEventCreator;
    private readonly IMessageTypeSynchronizationEventCreator messageTypeSynchronizationEventCreator;
    private readonly IPredefinedMessageSynchronizationEventCreator predefinedMessageSynchronizationEventCreator;
    private readonly IRoleSynchronizationEventCreator roleSynchronizationEventCreator;
    private readonly IVideoStreamUrlSynchronizationSubservice videoStreamUrlSynchronizationSubservice;
    private readonly IVideoStreamUrlSynchronizationEventCreator videoStreamUrlSynchronizationEventCreator;

    /// <summary>
    /// Assigns each injected dependency to its matching field without null checks, so a null
    /// argument is stored as it is.
    /// </summary>
    public InitialDataService(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IResourceViewSynchronizationSubservice resourceViewSynchronizationSubservice,
        IResourceViewSynchronizationEventCreator resourceViewSynchronizationEventCreator,
        ILogger logger,
        ISiteSettingsProvider siteSettingsProvider,
        IRadioChannelSynchronizationSubservice radioChannelSynchronizationSubservice,
        IOrganogramAbbreviationSynchronizationSubservice organogramAbbreviationSynchronizationSubservice,
        IAlarmDetailSynchronizationSubservice alarmDetailSynchronizationSubservice,
        ICheckListSynchronizationSubservice checkListSynchronizationSubservice,
        IVictimTriageLocationSynchronizationSubservice victimTriageLocationSynchronizationSubservice,
        IAlarmKeywordSynchronizationSubservice alarmKeywordSynchronizationSubservice,
        IResourceTypeSynchronizationSubservice resourceTypeSynchronizationSubservice,
        IAbbreviationDescriptionSynchronizationSubservice abbreviationDescriptionSynchronizationSubservice,
        IMessageTypeSynchronizationSubservice messageTypeSynchronizationSubservice,
        IPredefinedMessageSynchronizationSubservice predefinedMessageSynchronizationSubservice,
        IRoleSynchronizationSubservice roleSynchronizationSubservice,

        ISymbolSynchronizationSubservice symbolSynchronizationSubservice,
        IRoleConfigurationManager roleConfigurationManager,
        IUserSessionManager userSessionManager,
        ILicenseManager licenseManager,
        
        ISymbolSynchronizationEventCreator symbolSynchronizationEventCreator,
        IResourceTypeSynchronizationEventCreator resourceTypeSynchronizationEventCreator,
        IAbbreviationDescriptionSynchronizationEventCreator abbreviationDescriptionSynchronizationEventCreator,
        IRadioChannelSynchronizationEventCreator radioChannelSynchronizationEventCreator,
        IOrganogramAbbreviationSynchronizationEventCreator organogramAbbreviationSynchronizationEventCreator,
        IAlarmDetailSynchronizationEventCreator alarmDetailSynchronizationEventCreator,
        IVictimTriageLocationSynchronizationEventCreator victimTriageLocationSynchronizationEventCreator,
        IAlarmKeywordSynchronizationEventCreator alarmKeywordSynchronizationEventCreator,
        ICheckListSynchronizationEventCreator checkListSynchronizationEventCreator,
        IMessageTypeSynchronizationEventCreator messageTypeSynchronizationEventCreator,
        IPredefinedMessageSynchronizationEventCreator predefinedMessageSynchronizationEventCreator,
        IRoleSynchronizationEventCreator roleSynchronizationEventCreator,
        IVideoStreamUrlSynchronizationSubservice videoStreamUrlSynchronizationSubservice,
        IVideoStreamUrlSynchronizationEventCreator videoStreamUrlSynchronizationEventCreator
        )
    {
        this.resourceViewSynchronizationSubservice = resourceViewSynchronizationSubservice;
        this.resourceViewSynchronizationEventCreator = resourceViewSynchronizationEventCreator;
        this.dataContextProvider = dataContextProvider;
        this.logger = logger;
        this.siteSettingsProvider = siteSettingsProvider;
        this.organogramAbbreviationSynchronizationSubservice = organogramAbbreviationSynchronizationSubservice;
        this.radioChannelSynchronizationSubservice = radioChannelSynchronizationSubservice;
        this.alarmDetailSynchronizationSubservice = alarmDetailSynchronizationSubservice;
        this.victimTriageLocationSynchronizationSubservice = victimTriageLocationSynchronizationSubservice;
        this.alarmKeywordSynchronizationSubservice = alarmKeywordSynchronizationSubservice;
        this.abbreviationDescriptionSynchronizationSubservice = abbreviationDescriptionSynchronizationSubservice;
        this.resourceTypeSynchronizationSubservice = resourceTypeSynchronizationSubservice;
        this.messageTypeSynchronizationSubservice = messageTypeSynchronizationSubservice;
        this.predefinedMessageSynchronizationSubservice = predefinedMessageSynchronizationSubservice;
        this.roleSynchronizationSubservice = roleSynchronizationSubservice;
        this.symbolSynchronizationSubservice = symbolSynchronizationSubservice;
        this.roleConfigurationManager = roleConfigurationManager;
        this.userSessionManager = userSessionManager;
        this.licenseManager = licenseManager;
        this.symbolSynchronizationEventCreator = symbolSynchronizationEventCreator;
        this.resourceTypeSynchronizationEventCreator = resourceTypeSynchronizationEventCreator;
        this.abbreviationDescriptionSynchronizationEventCreator = abbreviationDescriptionSynchronizationEventCreator;
        this.radioChannelSynchronizationEventCreator = radioChannelSynchronizationEventCreator;
        this.organogramAbbreviationSynchronizationEventCreator = organogramAbbreviationSynchronizationEventCreator;
        this.alarmDetailSynchronizationEventCreator = alarmDetailSynchronizationEventCreator;
        this.victimTriageLocationSynchronizationEventCreator = victimTriageLocationSynchronizationEventCreator;
        this.alarmKeywordSynchronizationEventCreator = alarmKeywordSynchronizationEventCreator;
        this.messageTypeSynchronizationEventCreator = messageTypeSynchronizationEventCreator;
        this.predefinedMessageSynchronizationEventCreator = predefinedMessageSynchronizationEventCreator;
        this.roleSynchronizationEventCreator = roleSynchronizationEventCreator;
        this.videoStreamUrlSynchronizationSubservice = videoStreamUrlSynchronizationSubservice;
        this.videoStreamUrlSynchronizationEventCreator = videoStreamUrlSynchronizationEventCreator;
        this.checkListSynchronizationSubservice = checkListSynchronizationSubservice;
        this.checkListSynchronizationEventCreator = checkListSynchronizationEventCreator;
    }

    /// <summary>
    /// Declared async but awaits nothing, so the returned task is already complete; the form
    /// carries only the list of selectable initial data types.
    /// </summary>
    public async Task<InitialDataFormContract> GetForm()
    {
        var result = new InitialDataFormContract();

        // The three values listed here, in this order, are exactly the three cases handled by the
        // switch in Save, so every choice offered on the form has a seeding routine.
        result.Types = EnumHelper.GetEnumContractList(
            InitialDataTypeEnum.DefaultDataLevelCD,InitialDataTypeEnum.DefaultDataLevelAB,InitialDataTypeEnum.SimpleData);

        return result;
    }

    /// <summary>
    /// Returns Success = true whenever every step completes; an exception from seeding, commit, the
    /// settings write or the role refresh propagates to the caller and no result is returned.
    /// </summary>
    public async Task<OperationResultContract> Save(InitialDataTypeEnum initialDataType)
    {
        // Seeding and commit run in one transaction scope, so the chosen data set is committed
        // together through CommitAsync at the end of the block.
        using (var scope = dataContextProvider.CreateTransactionScope())
        {
            // A value outside the three cases matches no branch: nothing is seeded, yet the
            // commit, the settings write and the role refresh still run and Success is true.
            switch (initialDataType)
            {
                case InitialDataTypeEnum.DefaultDataLevelCD: await dataContextProvider.Get().InitDefaultDataLevelCD();
                    break;
                case InitialDataTypeEnum.DefaultDataLevelAB: await dataContextProvider.Get().InitDefaultDataLevelAB();
                    break;
                case InitialDataTypeEnum.SimpleData: await dataContextProvider.Get().InitDefaultDataLevelSimpleData();
                    break;
            }

            // Reached only when the seeding call returned; if it throws, this commit and
            // everything after it are skipped and the scope is disposed by the using block without
            // being committed.
            await scope.CommitAsync();
            await EmitSynchronizationEvents();
        }

        // Runs after the using block has disposed the transaction scope, so the flag is written
        // only once the seeding has been committed; later calls to IsInitialDataAlreadySelected
        // then return true.
        await siteSettingsProvider.SetValueAsync(s => s.IsInitialDataAlreadySelectedSetting, true);

        // Runs last, after the commit and the flag write, so the refresh happens only once the
        // seeded data has been committed.
        await roleConfigurationManager.RefreshRoleConfigurations(true);
        return new OperationResultContract{Success = true};
    }

    /// <summary>
    /// Returns true when at least one Symbol row has IsResourceBaseSymbol set; an empty table, or
    /// one with no such row, yields false.
    /// </summary>
    public async Task<bool> CheckIfInitialSymbolDataExists()
    {
        // The shared scope wraps the single read query and is disposed as soon as the awaited
        // result is returned.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var context = dataContextProvider.Get();

            return await context.Symbol.AnyAsync(x => x.IsResourceBaseSymbol);
        }
    }

    /// <summary>
    /// Reads the flag stored for the given site; it stays at whatever the settings provider returns
    /// until Save sets it to true.
    /// </summary>
    public async Task<bool> IsInitialDataAlreadySelected(Guid siteId)
    {
        return await siteSettingsProvider.GetValueAsync(siteId, s => s.IsInitialDataAlreadySelectedSetting);
    }

    /// <summary>
    /// Resolves the current site through the session manager before reading, then delegates to the
    /// site overload; for example, a session whose authorized site is A reads A's flag, whatever
    /// other sites hold.
    /// </summary>
    public async Task<bool> IsInitialDataAlreadySelected()
    {
        return await IsInitialDataAlreadySelected(await userSessionManager.GetCurrentSiteIdAuthorized());
    }
    
    private async Task EmitSynchronizationEvents()
    {
    }
}
