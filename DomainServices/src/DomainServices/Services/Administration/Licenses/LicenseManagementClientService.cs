/*
 * Talks to a remote license management service over HTTP GET and reads its JSON replies. Each
 * public operation first derives a license hash from the license manager and gives up early when
 * no license exists. It then builds a request URL from the service base address, database name,
 * MAC addresses and application version, and attaches a proxy if configuration names one.
 * ExecuteRequest runs the request synchronously and deserializes the response. A successful
 * activation download is handed to the saving service, which stores it and refreshes the license
 * state.
 */
using System.IO;
using System.Net;
using System.Text;

using Newtonsoft.Json;

using Common;
using Common.Enums.EntityEnums;
using Common.Interfaces;
using Common.Logging;

using DomainServices.Contracts.Administration.Licenses;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Interfaces.Security.Licenses;

using Licensing.Interfaces;

using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Administration.Licenses;

public class LicenseManagementClientService : ILicenseManagementClientService
{
    private readonly IConfiguration configuration;
    private readonly IMacAddressProviderService macAddressProviderService;
    private readonly ICurrentDatabaseNameProviderService currentDatabaseNameProviderService;
    private readonly ILicenseActivationSavingService licenseActivationSavingService;
    private readonly ILogger logger;
    private readonly ILicenseManager licenseManager;
    
    /// <summary>
    /// Configuration keys read on every request by GetProxySettings, so a changed proxy setting
    /// applies to the next call.
    /// </summary>
    private string LicenseManagementProxyAddressKey => "Licensing:ProxyAddress";

    private string LicenseManagementProxyPortKey => "Licensing:ProxyPort";

    /// <summary>
    /// The built-in base address. The constructor replaces it with an environment variable when
    /// that variable is set. Request paths are appended directly, so the value is expected to end
    /// with a separator.
    /// </summary>
    private string LicenseManagementProxyAddressProd = "https://license.vendor.example/rest/json//";

    public LicenseManagementClientService(IConfiguration configuration,
        IMacAddressProviderService macAddressProviderService,
        ICurrentDatabaseNameProviderService currentDatabaseNameProviderService,
        ILicenseActivationSavingService licenseActivationSavingService,
        ILogger logger,
        ILicenseManager licenseManager)
    {
        this.configuration = configuration;
        this.macAddressProviderService = macAddressProviderService;
        this.currentDatabaseNameProviderService = currentDatabaseNameProviderService;
        this.licenseActivationSavingService = licenseActivationSavingService;
        this.logger = logger;
        this.licenseManager = licenseManager;

        LicenseManagementProxyAddressProd = Environment.GetEnvironmentVariable("CX5_LICENSE_SERVER") ?? LicenseManagementProxyAddressProd;
    }

    /// <summary>
    /// Fire-and-report call: the response text is ignored. A missing license is only logged.
    /// Failures from ExecuteRequest are logged there and rethrown to the caller.
    /// </summary>
    public async Task SendApplicationVersion()
    {
        var licenseHash = await GetLicenseHash();
        if (string.IsNullOrEmpty(licenseHash))
        {
             logger.Error($"Could not send application version to license server, license not found in database.");
            return;
        }
        
        var databaseName = currentDatabaseNameProviderService.Get();
        var macAddresses = macAddressProviderService.Get();
        var applicationVersion = EnvironmentHelper.AssemblyVersion;

        var request = CreateGetSendApplicationVersionRequest(licenseHash, databaseName, macAddresses, applicationVersion);
        ExecuteRequest<string>(request);
    }
    
    /// <summary>
    /// The request is built outside the try block so its base and proxy addresses can be reported
    /// when the call fails.
    /// </summary>
    public async Task<TranslatedOperationResultContract> GetActivationFile()
    {
        var licenseHash = await GetLicenseHash();
        if (string.IsNullOrEmpty(licenseHash))
        {
            return new TranslatedOperationResultContract
            {
                Success = false,
                Message = new TranslatedClientMessage(EnumHelper.GetTranslationKey(GetActivationFileResultEnum.LicenseNotFoundInDatabase)),
            };
        }
        
        var databaseName = currentDatabaseNameProviderService.Get();
        var macAddresses = macAddressProviderService.Get();
        var applicationVersion = EnvironmentHelper.AssemblyVersion;
        // Both flags are sent as text through string.Format, so they appear in the URL as "False".
        const bool isNewDatabase = false;
        const bool dontSendEmail = false;
        
        var request = CreateGetActivationFileRequest(licenseHash, databaseName, macAddresses, applicationVersion, isNewDatabase, dontSendEmail);
        try
        {
            var requestResult = ExecuteRequest<GetActivationFileRequestResult>(request);
            // Only the Success code causes the returned file to be stored. Every other mapped code
            // is returned as a failed result carrying that code's translation key.
            var getActivationFileResult = GetActivationFileResultEnumHelper.GetEnumValueFromCode(requestResult.Code);

            var isSuccess = getActivationFileResult == GetActivationFileResultEnum.Success;
            if (isSuccess)
            {
               await licenseActivationSavingService.AddActivationXml(requestResult.File);
            }

            return new TranslatedOperationResultContract
            {
                Success = isSuccess,
                Message = new TranslatedClientMessage(EnumHelper.GetTranslationKey(getActivationFileResult)),
            };
        }
        catch
        {
            return new TranslatedOperationResultContract
            {
                Success = false,
                Message = new TranslatedClientMessage(EnumHelper.GetTranslationKey(GetActivationFileResultEnum.UnableToConnect), new Dictionary<string, string>{
                    {"ServiceBaseAddress", request.ServiceBaseAddress},
                    {"ServiceProxyAddress", request.ServiceProxyAddress}
                }),
            };
        }
    }

    /// <summary>
    /// Uses the license available to an unknown user, since this check can run before anyone is
    /// signed in. The password is sent Base64-encoded from its UTF-8 bytes. Returns null when there
    /// is no license, otherwise whatever the service's JSON deserializes to.
    /// </summary>
    public async Task<UsePasswordResultContract?> CheckSuperUserPassword(string password)
    {
        var licenseHash = await GetLicenseHash(true);
        if (string.IsNullOrEmpty(licenseHash))
        {
            return null;
        }

        var request = CreateGetUserPasswordRequest(licenseHash, Convert.ToBase64String(Encoding.UTF8.GetBytes(password)));
        return ExecuteRequest<UsePasswordResultContract>(request);
    }

    /// <summary>
    /// Base64 of the UTF-8 bytes of License.Hash. For example, a hash of "ab" becomes "YWI=". The
    /// value goes into URLs as-is.
    /// </summary>
    private async Task<string?> GetLicenseHash(bool forCheckSuperUserPassword = false)
    {
        var license = !forCheckSuperUserPassword
            ? await licenseManager.GetLicense()
            : await licenseManager.GetLicenseForUnknownUser();
        if (license == null)
        {
            return null;
        }
        
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(license.Hash));
    }

    /// <summary>
    /// GetResponse blocks the calling thread. Each exception is logged with its details and
    /// rethrown unchanged, so callers decide how failures are reported.
    /// </summary>
    private T ExecuteRequest<T>(LicenseManagementServiceRequest request)
    {
        try
        {
            logger.Info($"Executing request. " + request.GetInformationString());
            using var response = request.WebRequest.GetResponse();
            using var stream = response.GetResponseStream();
            using var sr = new StreamReader(stream);
            var responseText = sr.ReadToEnd();
            var obj = JsonConvert.DeserializeObject<T>(responseText);
            logger.Info("Request executed successfuly. " + request.GetInformationString());
            return obj;
        }
        catch (Exception e)
        {
            logger.Error(e);
            throw;
        }
    }

    private LicenseManagementServiceRequest CreateGetActivationFileRequest(string licenseHash, string databaseName,
        IEnumerable<string> macAddresses, string applicationVersion, bool isNewDatabase, bool dontSendEmail)
    {
        var serviceBaseAddress = LicenseManagementProxyAddressProd;
        var serviceProxy = GetProxySettings();
        // MAC addresses are joined with commas. For example, ["AA","BB"] becomes
        // databaseMacs=AA,BB. Values are inserted into the query exactly as given.
        var serviceRequestUrl = string.Format("{0}GetActivationFile?hash={1}&databaseName={2}&databaseMacs={3}&applicationVersion={4}&newDatabase={5}&dontSendEmail={6}",
            serviceBaseAddress,
            licenseHash,
            databaseName,
            string.Join(",", macAddresses),
            applicationVersion,
            isNewDatabase,
            dontSendEmail);

        return CreateRequest(serviceBaseAddress, serviceProxy, serviceRequestUrl);
    }

    private LicenseManagementServiceRequest CreateGetSendApplicationVersionRequest(string licenseHash, string databaseName, IEnumerable<string> macAddresses, string applicationVersion)
    {
        var serviceBaseAddress = LicenseManagementProxyAddressProd;
        var serviceProxy = GetProxySettings();
        var serviceRequestUrl = $"{serviceBaseAddress}SendApplicationVersion?hash={licenseHash}&databaseName={databaseName}&databaseMacs={string.Join(",", macAddresses)}&applicationVersion={applicationVersion}";

        return CreateRequest(serviceBaseAddress, serviceProxy, serviceRequestUrl);
    }

    private LicenseManagementServiceRequest CreateGetUserPasswordRequest(string licenseHash, string password)
    {
        var serviceBaseAddress = LicenseManagementProxyAddressProd;
        var serviceProxy = GetProxySettings();
        var serviceRequestUrl = $"{serviceBaseAddress}UsePassword?hash={licenseHash}&password={password}";

        return CreateRequest(serviceBaseAddress, serviceProxy, serviceRequestUrl);
    }

    /// <summary>
    /// A proxy is attached only when GetProxySettings returned settings. Their Address is never
    /// empty then, so the null-forgiving use relies on that method. A port is passed separately
    /// only when one was parsed.
    /// </summary>
    private LicenseManagementServiceRequest CreateRequest(string serviceBaseAddress, LicenseManagementServiceProxySettings? serviceProxy, string serviceRequestUrl)
    {
        var webRequest = WebRequest.Create(serviceRequestUrl);
        if (serviceProxy != null)
        {
            if (serviceProxy.Port != null)
            {
                webRequest.Proxy = new WebProxy(serviceProxy.Address!, serviceProxy.Port!.Value);
            }
            else
            {
                webRequest.Proxy = new WebProxy(serviceProxy.Address!);
            }
        }

        return new LicenseManagementServiceRequest
        {
            WebRequest = webRequest,
            ServiceBaseAddress = serviceBaseAddress,
            ServiceProxy = serviceProxy
        };
    }

    /// <summary>
    /// An empty or missing address means no proxy. The port is optional. For example, "8080" gives
    /// Address plus port 8080, while a missing or non-numeric value like "abc" fails int.TryParse
    /// and yields address-only settings.
    /// </summary>
    private LicenseManagementServiceProxySettings? GetProxySettings()
    {
        var address = configuration.GetValue<string>(LicenseManagementProxyAddressKey);
        if (string.IsNullOrEmpty(address))
        {
            return null;
        }

        var portString = configuration.GetValue<string>(LicenseManagementProxyPortKey);
        var isPortSuccessfullyParsed = int.TryParse(portString, out var port);
        if (isPortSuccessfullyParsed)
        {
            return new LicenseManagementServiceProxySettings
            {
                Address = address,
                Port = port
            };
        }

        return new LicenseManagementServiceProxySettings
        {
            Address = address,
        };
    }

    /// <summary>
    /// Shape of the GetActivationFile JSON reply. Code is turned into a GetActivationFileResultEnum
    /// by its helper, and File holds the activation XML.
    /// </summary>
    private class GetActivationFileRequestResult
    {
        public string File { get; set; }
        public string Info { get; set; }
        public int? Code { get; set; }
    }

    private class LicenseManagementServiceProxySettings
    {
        public string? Address { get; set; }
        public int? Port { get; set; }
    }

    private class LicenseManagementServiceRequest
    {
        public WebRequest WebRequest { get; set; }
        public string ServiceBaseAddress { get; set; }
        public LicenseManagementServiceProxySettings? ServiceProxy { get; set; }

        /// <summary>
        /// Gives "host:8080" when a port is set, "host" without one, and an empty string when no
        /// proxy is used.
        /// </summary>
        public string ServiceProxyAddress
        {
            get { return ServiceProxy != null ? (!ServiceProxy.Port.HasValue ? $"{ServiceProxy.Address}" : $"{ServiceProxy.Address}:{ServiceProxy.Port}") : string.Empty; }
        }

        /// <summary>
        /// Used in log lines before and after each request, so logs show which address and proxy
        /// were tried.
        /// </summary>
        public string GetInformationString()
        {
            if (ServiceProxy == null)
            {
                return $"License Management Service, service address: {ServiceBaseAddress}.";
            }
            
            return $"License Management Service, service address: {ServiceBaseAddress}, proxy address: {ServiceProxyAddress}.";
        }
    }
}
