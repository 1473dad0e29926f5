/*
 * Loads, caches and customizes the license and activation, verifies them, and checks whether
 * resources may be added under the license's features. Static fields hold one activation, one base
 * license, one verification result and a per-user dictionary of customized licenses, so every
 * LicenseManager instance shares them until Refresh clears them. For all-levels licenses outside
 * synchronization event handling, GetLicense returns a per-user copy of the base license with that
 * user's organization, scenario and geomaps overrides applied. The resource check methods all
 * funnel into CheckResourcesLicenseFeatures, which reads the features of that license.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Licensing;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security.Licenses;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Repositories;
using DomainServices.Security.Sessions;
using Licensing;
using Licensing.Enums;
using Licensing.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security.Licenses
{
    /// <summary>Represents the license manager.</summary>
    /// <seealso cref="ILicenseManager"/>
    internal sealed class LicenseManager : ILicenseManager
    {
        /// <summary>The cached license activation verification result.</summary>
        private static LicenseActivationVerificationResult cachedLicenseActivationVerificationResult;
        /// <summary>The cached activation.</summary>
        private static Activation cachedActivation;
        /// <summary>The cached license.</summary>
        private static License cachedLicense;
        /// <summary>The cached custom licenses.</summary>
        private static readonly ConcurrentDictionary<Guid, License> cachedCustomLicenses = new ConcurrentDictionary<Guid, License>();

        private readonly ISecurityEntitiesRepository<User> userRepository;
        private readonly IUserSessionManager userSessionManager;

        private readonly ILicenseActivationLoadingService licenseActivationLoadingService;
        private readonly ILicenseActivationVerificationService licenseActivationVerificationService;
        private readonly ILicenseProviderService licenseProviderService;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly ISynchronizationSettingsService synchronizationSettingsService;

        /// <summary>Initializes the license manager instance.</summary>
        /// <param name="licenseActivationLoadingService">The license activation loading service.</param>
        /// <param name="licenseActivationVerificationService">The license activation verification service.</param>
        /// <param name="userSessionManager">The user session manager.</param>
        /// <param name="userRepository">The user repository.</param>
        /// <param name="licenseProviderService">The license provider service.</param>
        /// <param name="messageSynchronizationContextProvider">The message synchronization context provider.</param>
        /// <param name="synchronizationSettingsService">The synchronization settings service.</param>
        public LicenseManager(
            ILicenseActivationLoadingService licenseActivationLoadingService,
            ILicenseActivationVerificationService licenseActivationVerificationService,
            IUserSessionManager userSessionManager,
            ISecurityEntitiesRepository<User> userRepository,
            ILicenseProviderService licenseProviderService,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            ISynchronizationSettingsService synchronizationSettingsService)
        {
            this.userSessionManager = userSessionManager;
            this.licenseActivationLoadingService = licenseActivationLoadingService;
            this.userRepository = userRepository;
            this.licenseActivationVerificationService = licenseActivationVerificationService;
            this.licenseProviderService = licenseProviderService;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.synchronizationSettingsService = synchronizationSettingsService;
        }

        /// <inheritdoc /> 
        public void Refresh()
        {
            // Clearing all four caches makes the next activation, license, custom license and
            // verification requests reload from the services. Because the fields are static, the
            // reset affects every instance.
            cachedLicenseActivationVerificationResult = null;
            cachedActivation = null;
            cachedLicense = null;
            cachedCustomLicenses.Clear();
        }

        /// <inheritdoc /> 
        public async Task<Activation> GetActivation()
        {
            // A null result from the loading service is not kept, so the load is repeated on the
            // next call.
            if (cachedActivation == null)
            {
                cachedActivation = await licenseActivationLoadingService.GetActivation();
            }

            return cachedActivation;
        }

        /// <inheritdoc /> 
        public async Task<License> GetLicense(string initials)
        {
            // Matches the upper-cased stored initials against the argument exactly as passed. The
            // first matching id from the query is handed to the Guid overload.
            var userIdQueryable = userRepository.GetMany(u => u.Initials.ToUpper() == initials)
                                                .Select(x => x.Id);

            return await GetLicense(await userIdQueryable.FirstOrDefaultAsync());
        }

        /// <inheritdoc /> 
        public async Task<License> GetLicense(Guid? userId = null)
        {
            var originalLicense = await GetLicenseForUnknownUser();
            // Two cases skip per-user customization: while a synchronization event is being
            // handled, and when the base license is null or its IsAllLevels is not true. Example:
            // a base license with IsAllLevels false is returned unchanged for every user.
            if (messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == true || originalLicense?.IsAllLevels != true)
            {
                return originalLicense;
            }

            // With no explicit user id, the current session's user is used. UserId is read from
            // the returned session object directly.
            var sessionUserId = userId ?? (await userSessionManager.GetCurrentUserSession()).UserId;

            // A cache hit returns the stored copy without querying the repository.
            if (!cachedCustomLicenses.TryGetValue(sessionUserId, out var customLicense))
            {
                // Only the three override columns are projected for the user. A null result means
                // no user row matched the id.
                var userLicenseOverrides = await userRepository
                    .GetMany(x => x.Id == sessionUserId)
                    .Select(x => new
                    {
                        x.LicenseOrganization,
                        x.LicenseGeomapsLevel,
                        x.LicenseScenarioLevel
                    })
                    .FirstOrDefaultAsync();

                if (userLicenseOverrides != null)
                {
                    var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();

                    customLicense = licenseProviderService.CopyWithOverridedProperties(
                        originalLicense,
                        userLicenseOverrides.LicenseOrganization,
                        userLicenseOverrides.LicenseScenarioLevel,
                        userLicenseOverrides.LicenseGeomapsLevel,
                        synchronizationRole);

                    // GetOrAdd keeps whichever copy reached the dictionary first. Concurrent
                    // requests for the same user therefore end up sharing one instance, and a
                    // losing copy is discarded.
                    customLicense = cachedCustomLicenses.GetOrAdd(sessionUserId, customLicense);
                }
            }

            // When no user row was found, nothing is cached and customLicense stays null, so the
            // base license is returned. The lookup is repeated on the next call.
            return customLicense ?? originalLicense;
        }

        /// <inheritdoc /> 
        public async Task<LicenseActivationVerificationResult> GetLicenseActivationVerificationResult(bool forceNewVerification = false, Guid? userId = null)
        {
            // Forcing clears only the cached result. The license and activation caches remain, so
            // the new verification uses the same cached inputs unless Refresh ran first.
            if (forceNewVerification)
            {
                cachedLicenseActivationVerificationResult = null;
            }

            // The result is cached once for all callers. userId only shapes the license used in
            // the first computation after a reset, and later calls for another user get that same
            // result.
            if (cachedLicenseActivationVerificationResult == null)
            {
                var license = await GetLicense(userId);
                var activation = await GetActivation();
                cachedLicenseActivationVerificationResult = await licenseActivationVerificationService.Verify(license, activation);
            }

            return cachedLicenseActivationVerificationResult;
        }

        /// <summary>
        /// Lets one user's customized copy be rebuilt on the next GetLicense call without clearing
        /// the other caches. Returns false when no copy was cached for that id.
        /// </summary>
        public bool TryRemoveCachedCustomLicense(Guid userId)
        {
            return cachedCustomLicenses.TryRemove(userId, out _);
        }

        /// <summary>Gets a license for unknown user.</summary>
        /// <returns>The license for unknown user.</returns>
        public async Task<License> GetLicenseForUnknownUser()
        {
            // The base license is loaded with the synchronization role current at load time. A
            // later role change is not reflected until Refresh clears the cache.
            if (cachedLicense == null)
            {
                var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();

                cachedLicense = await licenseActivationLoadingService.GetLicense(synchronizationRole);
            }

            return cachedLicense;
        }

        public async Task<LicenseGeneralInformationContract> GetLicenseGeneralInformation()
        {
            var license = await GetLicenseForUnknownUser();

            // When no license could be loaded, both fields come back null instead of the call
            // throwing.
            return new LicenseGeneralInformationContract
            {
                ExpirationDate = license?.ExpirationDate,
                Organization = license?.Organization
            };
        }

        /// <inheritdoc />
        public Task<LicenseLimitCheckResultContract> CheckLicenseLimitForAddMissionResourceResult(Guid missionId, AddResourcesContract addResourcesContract)
        {
            // Only whether some grouping resource has at least one member matters here. A null
            // Members collection counts as no members.
            return CheckResourcesLicenseFeatures(addResourcesContract.Resources.Any(r => r.IsGroupingResource && r.Members?.Any() == true));
        }

        /// <inheritdoc />
        public Task<LicenseLimitCheckResultContract> CheckLicenseLimitForAddMissionResourceResult(Guid missionId, AddResourceInputContract addResourceInputContract)
        {
            return CheckResourcesLicenseFeatures(addResourceInputContract.IsGroupingResource && addResourceInputContract.Members?.Any() == true);
        }

        /// <inheritdoc />
        public async Task<(bool, EditResourceResultContract)> CheckLicenseLimitForAddMissionResource(MissionResource missionResource, EditResourceInputContract editResourceInputContract)
        {
            // A valid check maps to (true, null). Otherwise the result carries
            // CreateResourceNotPossible, and the check's message and parameters are not passed
            // along.
            var result = await CheckResourcesLicenseFeatures(editResourceInputContract.IsGroupingResource && editResourceInputContract.Members?.Any() == true);

            return result.IsValid
                ? (true, null)
                : (false, new EditResourceResultContract { Result = ResourceAddEditResultEnum.CreateResourceNotPossible });
        }

        /// <summary>
        /// Resources need the Resources feature, and groups with members also ResourcesGroups. No
        /// licence means no feature. The missing feature is passed as the "feature" parameter.
        /// </summary>
        private async Task<LicenseLimitCheckResultContract> CheckResourcesLicenseFeatures(bool isGroupWithMembers)
        {
            // No user id is passed, so the license is the current session user's. Example:
            // Resources true, ResourcesGroups false and isGroupWithMembers true yields
            // ResourcesGroups. Resources false yields Resources whatever the grouping.
            var features = (await GetLicense())?.Features;
            var missingFeature = features?.Resources != true
                ? nameof(LicenseFeatures.Resources)
                : isGroupWithMembers && !features.ResourcesGroups ? nameof(LicenseFeatures.ResourcesGroups) : null;

            // Both failures share the same fixed message; they differ only in the feature
            // parameter.
            return missingFeature == null
                ? new LicenseLimitCheckResultContract { IsValid = true }
                : new LicenseLimitCheckResultContract
                {
                    IsValid = false,
                    Message = "Resource_UpsertForResourcesNotAllowed",
                    Parameters = new Dictionary<string, string> { { "feature", missingFeature } }
                };
        }
    }
}
