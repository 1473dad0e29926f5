/*
 * Provides an IArcgisTokenService that picks its backing implementation once, in the constructor:
 * the Esri-SDK-based ArcgisTokenService if the Esri runtime loads, otherwise
 * HttpClientArcgisTokenService. Which one is picked depends on a static flag shared by every
 * instance in the process. Once a runtime load failure is seen, during construction or during a
 * wrapped call, the flag turns false and all instances built after that go straight to the
 * HttpClient path. Token and test calls run through wrappers that turn those load failures into
 * unsuccessful results instead of exceptions.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.ArcGis;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Departments;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Users;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;


namespace MiviZo.ArcgisTokenService
{
    /// <summary>
    /// Factory for creating ArcgisTokenService with Esri SDK fallback to HttpClient
    /// </summary>
    public class ArcgisTokenServiceFactory : IArcgisTokenService
    {
        /// <summary>
        /// Starts true and is only ever set to false in this code, so one load failure switches
        /// every later construction to the HttpClient path for the rest of the process.
        /// </summary>
        private static bool esriAvailable = true;
        /// <summary>
        /// Serializes writes to esriAvailable.
        /// </summary>
        private static readonly object EsriLock = new object();

        /// <summary>
        /// Set once in the constructor; every interface call delegates to it.
        /// </summary>
        private readonly IArcgisTokenService inner;

        public ArcgisTokenServiceFactory(
            ISiteSettingsProvider siteSettingsProvider,
            IHttpContextAccessor httpContextAccessor,
            Common.Logging.ILogger logger,
            IUserSessionManager userSessionManager,
            IDepartmentSettingsProvider departmentSettingsProvider,
            IUserSettingsProvider userSettingsProvider,
            Microsoft.Extensions.Configuration.IConfiguration configuration,
            IHttpClientFactory httpClientFactory)
        {
            if (esriAvailable)
            {
                try
                {
                    inner = CreateEsriService(siteSettingsProvider, httpContextAccessor, logger, userSessionManager, departmentSettingsProvider, userSettingsProvider, configuration);
                    // Forces the Esri runtime to load here, so a missing platform library shows up
                    // at construction instead of on the first token request.
                    ProbeEsriRuntime();
                }
                catch (TypeInitializationException)
                {
                    SetEsriUnavailable();
                }
                catch (DllNotFoundException)
                {
                    SetEsriUnavailable();
                }
                catch (Exception ex) when (ex.InnerException is TypeInitializationException || ex.InnerException is DllNotFoundException)
                {
                    SetEsriUnavailable();
                }
            }

            // Example: if CreateEsriService succeeds but the probe throws DllNotFoundException,
            // inner holds the Esri service while the flag is false, so it is replaced here. If the
            // flag was already false, the Esri branch was skipped, inner is null, and it is
            // assigned here.
            if (!esriAvailable || inner == null)
            {
                inner = new HttpClientArcgisTokenService(
                    siteSettingsProvider, httpContextAccessor, logger, userSessionManager,
                    departmentSettingsProvider, userSettingsProvider, configuration,
                    httpClientFactory);
            }
        }

        private static IArcgisTokenService CreateEsriService(
            ISiteSettingsProvider siteSettingsProvider,
            IHttpContextAccessor httpContextAccessor,
            Common.Logging.ILogger logger,
            IUserSessionManager userSessionManager,
            IDepartmentSettingsProvider departmentSettingsProvider,
            IUserSettingsProvider userSettingsProvider,
            IConfiguration configuration)
        {
            return new ArcgisTokenService(siteSettingsProvider, httpContextAccessor, logger, userSessionManager, departmentSettingsProvider, userSettingsProvider, configuration);
        }

        private static void ProbeEsriRuntime()
        {
            // Only the read of the property matters; reading it triggers type initialization of
            // the runtime.
            _ = Esri.ArcGISRuntime.Security.AuthenticationManager.Current;
        }

        private static void SetEsriUnavailable()
        {
            lock (EsriLock)
            {
                esriAvailable = false;
            }
        }

        public Task<ArcgisTokenContract> GenerateTokenWithSpecifiedSettings(ArcGISSettingContract arcGISSettingContract) =>
            WrapCall(() => inner.GenerateTokenWithSpecifiedSettings(arcGISSettingContract));

        public Task<ArcgisTokenContract> GenerateTokenWithDefaultSettings() =>
            WrapCall(() => inner.GenerateTokenWithDefaultSettings());

        public Task<ArcgisTokenContract> RefreshArcgisToken() =>
            WrapCall(() => inner.RefreshArcgisToken());

        public Task<int> GetRequestTimeoutInMilliseconds() => inner.GetRequestTimeoutInMilliseconds();

        public Task<OperationResultContract> TestEnterpriseSSO(string portalUrl) => inner.TestEnterpriseSSO(portalUrl);

        public Task<OperationResultContract> TestOnline(ArcGISTestConnectionContract arcgisTestConectionContract) =>
            WrapCallOp(() => inner.TestOnline(arcgisTestConectionContract));

        public Task<OperationResultContract> TestEnterpriseUC(ArcGISTestConnectionContract arcgisTestConectionContract) =>
            WrapCallOp(() => inner.TestEnterpriseUC(arcgisTestConectionContract));

        /// <summary>
        /// Turns a runtime load failure into an unsuccessful ArcgisTokenContract that carries an
        /// ErrorMessage. Other exceptions propagate. This instance keeps its current inner; only
        /// instances built later fall back to HttpClient.
        /// </summary>
        private async Task<ArcgisTokenContract> WrapCall(Func<Task<ArcgisTokenContract>> call)
        {
            try
            {
                return await call();
            }
            catch (TypeInitializationException)
            {
                SetEsriUnavailable();
                return new ArcgisTokenContract(false) { ErrorMessage = "Esri Runtime not available on this platform" };
            }
            catch (DllNotFoundException)
            {
                SetEsriUnavailable();
                return new ArcgisTokenContract(false) { ErrorMessage = "Esri Runtime not available on this platform" };
            }
        }

        /// <summary>
        /// Does the same as WrapCall, but for OperationResultContract, returning false with a "{}"
        /// payload.
        /// </summary>
        private async Task<OperationResultContract> WrapCallOp(Func<Task<OperationResultContract>> call)
        {
            try
            {
                return await call();
            }
            catch (TypeInitializationException)
            {
                SetEsriUnavailable();
                return new OperationResultContract(false, "{}");
            }
            catch (DllNotFoundException)
            {
                SetEsriUnavailable();
                return new OperationResultContract(false, "{}");
            }
        }
    }
}
