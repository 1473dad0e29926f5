/*
 * Setting whose value is an ArcgisAccountSetting, built on DatabaseDepartmentSetting. The class
 * only supplies null as DefaultValue and passes its four dependencies to the base constructor
 * unchanged, so all storage and lookup behaviour comes from the base class.
 */
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Settings.Departments.Types;
using DomainServices.Settings.Shared;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Settings.Users
{
    public class DatabaseArcgisAccountUserSetting : DatabaseDepartmentSetting<ArcgisAccountSetting?>
    {
        protected override ArcgisAccountSetting? DefaultValue => null;

        public DatabaseArcgisAccountUserSetting(IRepository<DepartmentSetting> departmentSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider,
            ILogger logger) : base(departmentSettingRepository, dataContextProvider, securityContextProvider, logger)
        {
        }
    }
}
