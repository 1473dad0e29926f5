/*
 * Collects the data sent for license activation: the current database name, the MAC addresses
 * joined with commas, the machine IP addresses, the assembly version and the caller's license
 * hash. Get builds the object, GetAsEncryptedString serializes it to JSON, and GetAsBytes passes
 * that JSON to Encryptor.EncryptStringToBytes, so each call reads the providers afresh.
 * GetFileName builds the file name for this data from the license's client name.
 */
using Common;
using Common.Encryption;
using Common.Interfaces;
using Licensing.Interfaces;
using Newtonsoft.Json;

namespace Licensing.Services
{
    public class DataForLicenseActivationProviderService : IDataForLicenseActivationProviderService
    {
        private readonly ICurrentDatabaseNameProviderService currentDatabaseNameProviderService;
        private readonly IMacAddressProviderService macAddressProviderService;

        public DataForLicenseActivationProviderService(
            ICurrentDatabaseNameProviderService currentDatabaseNameProviderService, 
            IMacAddressProviderService macAddressProviderService)
        {
            this.currentDatabaseNameProviderService = currentDatabaseNameProviderService;
            this.macAddressProviderService = macAddressProviderService;
        }

        public DataForLicenseActivation Get(string licenseHash)
        {
            var databaseName = currentDatabaseNameProviderService.Get();
            var databaseMacAdresses = macAddressProviderService.Get();
            var applicationVersion = EnvironmentHelper.AssemblyVersion;

            return new DataForLicenseActivation
            {
                Ip = SystemInfoHelper.IpAddresses,

                LicenseHash = licenseHash,

                DatabaseName = databaseName,

                DatabaseMasAddresses = string.Join(",", databaseMacAdresses),

                ApplicationVersion = applicationVersion
            };
        }

        public string GetAsEncryptedString(string licenseHash)
        {
            var dataForLicenseActivation = Get(licenseHash);

            var serialized = JsonConvert.SerializeObject(dataForLicenseActivation);

            return serialized;
        }

        public byte[] GetAsBytes(string licenseHash)
        {
            var encryptedString = GetAsEncryptedString(licenseHash);

            var encryptedBytes = Encryptor.EncryptStringToBytes(encryptedString);

            return encryptedBytes;
        }

        public string GetFileName(License license)
        {
            var prefix = "DataForLicenseActivation";

            var clientName = license?.ClientName;

            // A null license or an empty client name gives "DataForLicenseActivation.xml"; client
            // "X" gives "DataForLicenseActivation_X.xml".
            return string.IsNullOrEmpty(clientName) ?
                $"{prefix}.xml" :
                $"{prefix}_{clientName}.xml";
        }
    }
}
