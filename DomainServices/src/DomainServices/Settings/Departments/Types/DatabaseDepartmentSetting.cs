/*
 * Stores one setting value per department station as a JSON string in DepartmentSetting rows,
 * found by setting name and station id. Reads check a static in-memory dictionary first, then the
 * database. Writes update or insert the row inside a transaction and, after commit, put the
 * serialized text into that dictionary. Overloads without an id take the station from the current
 * security context.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Common;
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Settings.Core.Interfaces;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;

namespace DomainServices.Settings.Departments.Types
{
    public class DatabaseDepartmentSetting<T> : IModifiableSetting<T>
    {
        /// <summary>
        /// Static per closed T, so all instances for one T share it. Entries are added only by
        /// SetValueAsync; a database read never adds one.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> CachedValues = new ConcurrentDictionary<string, string>();
        private readonly IRepository<DepartmentSetting> departmentSettingRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly ISecurityContextProvider securityContextProvider;
        private readonly ILogger logger;

        /// <summary>
        /// Returned when no stored value exists; subclasses override it.
        /// </summary>
        protected virtual T DefaultValue => default(T);

        public DatabaseDepartmentSetting(
                IRepository<DepartmentSetting> departmentSettingRepository,
                IDataContextProvider<DataEntitiesContext> dataContextProvider,
                ISecurityContextProvider securityContextProvider,
            ILogger logger)
        {
            this.departmentSettingRepository = departmentSettingRepository;
            this.dataContextProvider = dataContextProvider;
            this.securityContextProvider = securityContextProvider;
            this.logger = logger;
        }

        public Task<T> GetValueAsync(string settingName)
        {
            var securityContext = securityContextProvider.Get();
            // A missing station id becomes Guid.Empty, which the overload below answers with
            // default(T) without touching the database.
            return GetValueAsync(securityContext.DepartmentStationId ?? Guid.Empty, settingName);
        }

        public async Task<T> GetValueAsync(Guid departamentStationId, string settingName)
        {
            var securityContext = securityContextProvider.Get();
            var siteContext = securityContext as ISiteContext;
            if (settingName == null)
                throw new ArgumentNullException(nameof(settingName));
            if (settingName == string.Empty)
                throw new ArgumentException($"{nameof(settingName)} is empty");
            // Checked after the name checks, and it returns default(T), not DefaultValue.
            if (departamentStationId == Guid.Empty)
                return default(T);

            // The key joins site id, station id and name with colons, e.g.
            // {siteId}:{stationId}:ArcgisAccount.
            var cacheKey = GetCacheKey(siteContext.SiteId, departamentStationId, settingName);
            string settingValue;
            if (!CachedValues.TryGetValue(cacheKey, out settingValue))
            {
                var setting = await GetSetting(settingName, departamentStationId);
                settingValue = setting?.Value;
            }
            // Both a missing row and a row with a null Value end here.
            if (settingValue == null)
                return DefaultValue;

            return DeserializeValue(settingValue);
        }

        public Task SetValueAsync(string settingName, T value)
        {
            var securityContext = securityContextProvider.Get();
            // With no station in the context, the write is skipped and a completed task is
            // returned.
            if (securityContext.DepartmentStationId == null)
                return Task.CompletedTask;
            return SetValueAsync(securityContext.DepartmentStationId.Value, settingName, value);
        }

        public async Task SetValueAsync(Guid departmentStationId, string settingName, T value)
        {
            var securityContext = securityContextProvider.Get();
            var siteContext = securityContext as ISiteContext;
            var serializedValue = SerializeValue(value);

            // The lookup and the add or update share one transaction.
            using (IDbContextTransaction transactionScope = dataContextProvider.CreateTransactionScope())
            {
                var setting = await GetSetting(settingName, departmentStationId);
                if (setting != null)
                {
                    setting.Value = serializedValue;
                    await departmentSettingRepository.UpdateAsync(setting);
                }
                else
                {
                    setting = new DepartmentSetting
                    {
                        DepartmentStationId = departmentStationId,
                        Key = settingName,
                        Value = serializedValue
                    };
                    await departmentSettingRepository.AddAsync(setting);
                }

                // If commit throws, the cache line below is not reached and the using block
                // disposes the transaction.
                await transactionScope.CommitAsync();

                var cacheKey = GetCacheKey(siteContext.SiteId, departmentStationId, settingName);
                // The cache is written only after a successful commit, so it holds committed text,
                // and the next read for this key skips the database.
                CachedValues[cacheKey] = serializedValue;
            }
        }

        private async Task<DepartmentSetting> GetSetting(string settingName, Guid departmentStationId)
        {
            // SingleOrDefaultAsync returns null when no row matches and throws if two rows share
            // the key and station.
            return await departmentSettingRepository.GetAll().SingleOrDefaultAsync(s =>
                s.Key == settingName
                && s.DepartmentStationId == departmentStationId);
        }

        /// <summary>
        /// A null station id formats as an empty middle segment.
        /// </summary>
        private static string GetCacheKey(Guid siteId, Guid? departmentStationId, string settingKey)
        {
            return $"{siteId}:{departmentStationId}:{settingKey}";
        }

        protected virtual string SerializeValue(T value)
        {
            // Newtonsoft turns a null value into the text null, so a stored null is a non-null
            // string and is not replaced by DefaultValue on read.
            return JsonConvert.SerializeObject(value);
        }

        protected virtual T DeserializeValue(string serializedValue)
        {
            // Passes the stored text, DefaultValue and the logger to JsonHelper.ToObjectOrDefault.
            return JsonHelper.ToObjectOrDefault(serializedValue, false, DefaultValue, logger);
        }
    }
}
