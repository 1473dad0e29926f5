/*
 * Reads and writes one typed value per user, site and setting name, stored as JSON text in
 * UserSetting rows. The site always comes from the current security context, and the user comes
 * from that context or from the caller. Reads look in a process-wide cache first and query the
 * repository on a miss. Writes update or insert the row in a transaction and then refresh the
 * cache. Subclasses change only the default value or the serialization.
 */
using System.Collections.Concurrent;
using Common;
using Common.Logging;
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using DomainServices.Settings.Core.Interfaces;

namespace DomainServices.Settings.Users.Types
{
    public class DatabaseUserSetting<T> : IModifiableSetting<T>
    {
        private readonly IRepository<UserSetting> userSettingRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly ISecurityContextProvider securityContextProvider;
        private readonly ILogger logger;

        /// <summary>
        /// Returned when no stored text exists. Subclasses override it, for example with false or
        /// null.
        /// </summary>
        protected virtual T DefaultValue => default!;

        /// <summary>
        /// This constructor sets only the security context and logger.
        /// </summary>
        public DatabaseUserSetting(ISecurityContextProvider securityContextProvider, ILogger logger)
        {
            this.securityContextProvider = securityContextProvider;
            this.logger = logger;
        }

        public DatabaseUserSetting(IRepository<UserSetting> userSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider, ILogger logger)
        {
            this.userSettingRepository = userSettingRepository;
            this.dataContextProvider = dataContextProvider;
            this.securityContextProvider = securityContextProvider;
            this.logger = logger;
        }

        /// <summary>
        /// Uses the current user's id and delegates to the overload below.
        /// </summary>
        public Task<T> GetValueAsync(string settingName)
        {
            var securityContext = securityContextProvider.Get();
            return GetValueAsync(securityContext.UserId, settingName);
        }

        /// <summary>
        /// A read miss queries the database but does not add the result to the cache.
        /// </summary>
        public async Task<T> GetValueAsync(Guid userId, string settingName)
        {
            var securityContext = securityContextProvider.Get();
            var siteContext = securityContext as ISiteContext;

            ArgumentNullException.ThrowIfNull(settingName);

            // The key combines site, user and name, so one cache can serve every setting of this
            // value type.
            var cacheKey = GetCacheKey(siteContext.SiteId, userId, settingName);
            if (!CachedValues.TryGetValue(cacheKey, out string settingValue))
            {
                var setting = await GetSetting(siteContext.SiteId, userId, settingName);
                settingValue = setting?.Value;
            }

            // A missing row, or a row with a null Value, gives DefaultValue without deserializing.
            if (settingValue == null)
                return DefaultValue;

            return DeserializeValue(settingValue);
        }

        public Task SetValueAsync(string settingName, T value)
        {
            var securityContext = securityContextProvider.Get();
            return SetValueAsync(securityContext.UserId, settingName, value);
        }

        /// <summary>
        /// Finds the row for this site, user and name, then updates it or adds a new one.
        /// </summary>
        public async Task SetValueAsync(Guid userId, string settingName, T value)
        {
            var securityContext = securityContextProvider.Get();
            var siteContext = securityContext as ISiteContext;

            // A null value is stored as the JSON text "null", not as a missing row.
            var serializedValue = SerializeValue(value);

            using (var transactionScope = dataContextProvider.CreateTransactionScope())
            {
                var setting = await GetSetting(siteContext.SiteId, userId, settingName);
                if (setting != null)
                {
                    setting.Value = serializedValue;
                    await userSettingRepository.UpdateAsync(setting);
                }
                else
                {
                    setting = new UserSetting
                    {
                        UserId = userId,
                        SiteId = siteContext.SiteId,
                        Key = settingName,
                        Value = serializedValue
                    };
                    await userSettingRepository.AddAsync(setting);
                }

                // The cache is written only after the commit. An exception before this point
                // leaves the cached value unchanged.
                await transactionScope.CommitAsync();
                var cacheKey = GetCacheKey(siteContext.SiteId, userId, settingName);
                CachedValues[cacheKey] = serializedValue;
            }
        }

        private async Task<UserSetting> GetSetting(Guid siteId, Guid userId, string settingName)
        {
            // SingleOrDefaultAsync throws if more than one row matches the key, user and site.
            return await userSettingRepository.GetAll()
                .SingleOrDefaultAsync(s => s.Key == settingName && s.UserId == userId && s.SiteId == siteId);
        }

        private static string GetCacheKey(Guid siteId, Guid userId, string settingKey)
        {
            // For example, site S, user U and name "UiLanguage" give "S:U:UiLanguage".
            return $"{siteId}:{userId}:{settingKey}";
        }

        protected virtual string SerializeValue(T value)
        {
            return JsonConvert.SerializeObject(value);
        }

        protected virtual T DeserializeValue(string serializedValue)
        {
            // Passes DefaultValue to the helper as the fallback value.
            return JsonHelper.ToObjectOrDefault<T>(serializedValue, false, DefaultValue, logger);
        }

        /// <summary>
        /// Static fields in a generic class exist once per closed type. All
        /// DatabaseUserSetting&lt;bool&gt; settings share one dictionary, and the name in the key
        /// keeps their entries apart.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> CachedValues = new ConcurrentDictionary<string, string>();
    }
}
