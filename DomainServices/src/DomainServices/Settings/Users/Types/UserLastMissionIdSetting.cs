/*
 * Stores the id of a user's last mission as a nullable Guid per user and site.
 */
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Settings.Users.Types
{
    public class UserLastMissionIdSetting : DatabaseUserSetting<Guid?>
    {
        /// <summary>
        /// Null is returned when no mission id has been stored.
        /// </summary>
        protected override Guid? DefaultValue => null;

        public UserLastMissionIdSetting(IRepository<UserSetting> userSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider, ILogger logger)
            : base(userSettingRepository, dataContextProvider, securityContextProvider, logger)
        {
        }
    }
}
