/*
 * Stores whether to try opening a user's last mission as a per-user boolean.
 */
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Settings.Users.Types
{
    public class UserTryOpenLastMissionSetting : DatabaseUserSetting<bool>
    {
        /// <summary>
        /// Users with no stored row read false.
        /// </summary>
        protected override bool DefaultValue => false;

        public UserTryOpenLastMissionSetting(IRepository<UserSetting> userSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider, ILogger logger)
            : base(userSettingRepository, dataContextProvider, securityContextProvider, logger)
        {
        }
    }
}
