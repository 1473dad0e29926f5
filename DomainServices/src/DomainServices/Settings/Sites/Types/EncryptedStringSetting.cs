/*
 * Per-site string setting whose stored text is an encrypted form of the value rather than plain
 * JSON, built on the base class's row storage and caching.
 */
using Common.Encryption;
using Common.Logging;
using Common.Security;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Newtonsoft.Json;

namespace DomainServices.Settings.Sites.Types
{
    public class EncryptedStringSetting : DatabaseSiteSetting<string>
    {
        protected override string DefaultValue => null;

        public EncryptedStringSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }

        /// <summary>
        /// Encrypts first, then stores the JSON of the EncryptResult, which carries the encrypted
        /// value and its salt.
        /// </summary>
        protected override string SerializeValue(string value)
        {
            EncryptResult result = global::Common.Encryption.RijndaelManagedEncryption.EncryptRijndael(value);
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Unlike the base version, this parses with JsonConvert directly and has no DefaultValue
        /// fallback, so malformed text surfaces as a JSON exception; since the cache holds the
        /// encrypted text, decryption runs on every read.
        /// </summary>
        protected override string DeserializeValue(string serializedValue)
        {
            EncryptResult result = JsonConvert.DeserializeObject<EncryptResult>(serializedValue);
            return global::Common.Encryption.RijndaelManagedEncryption.DecryptRijndael(result.EncryptedValue, result.Salt);
        }
    }
}
