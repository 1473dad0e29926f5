/*
 * Stores a user's UI language as a nullable Language in the user settings table.
 */
using Common;
using Common.Enums;
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Settings.Users.Types
{
    public class DatabaseUserUiLanguageSetting : DatabaseUserSetting<Language?>
    {
        /// <summary>
        /// Null means no language has been chosen. It is also the result when nothing is stored.
        /// </summary>
        protected override Language? DefaultValue => null;

        public DatabaseUserUiLanguageSetting(IRepository<UserSetting> userSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider, ILogger logger)
            : base(userSettingRepository, dataContextProvider, securityContextProvider, logger)
        {
        }
    }
}
