/*
 * Reads and writes the MapDatePassword site setting under the identity of a dedicated service
 * user. Each Get or Set first builds claims for that user. It then impersonates the user while the
 * settings call runs, so the settings provider receives the executor user's claims on the admin
 * site rather than the caller's.
 */
using static Common.Consts;
using Common.Interfaces;
using Common.Security;
using DomainModel.Security;
using DomainServices.Repositories;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Services.CommonServices
{
    public class LastLoginDateService : ILastLoginDateService
    {
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly ISecurityContextProvider securityContextProvider;
        private readonly IDateTimeProvider dateTimeProvider;
        private readonly IServiceProvider serviceProvider;

        public LastLoginDateService(ISiteSettingsProvider siteSettingsProvider,
                                    ISecurityContextProvider securityContextProvider,
                                    IDateTimeProvider dateTimeProvider,
                                    IServiceProvider serviceProvider)
        {
            this.siteSettingsProvider = siteSettingsProvider;
            this.securityContextProvider = securityContextProvider;
            this.dateTimeProvider = dateTimeProvider;
            this.siteSettingsProvider = siteSettingsProvider;
            this.serviceProvider = serviceProvider;
        }

        public async Task<string> Get()
        {
            // GetClaims is awaited before Impersonate is called, and the returned handle is
            // disposed as soon as the setting has been read.
            using (securityContextProvider.Impersonate(await GetClaims()))
            {
                return await siteSettingsProvider.GetValueAsync(d => d.MapDatePassword);
            }
        }

        public async Task Set(string value)
        {
            using (securityContextProvider.Impersonate(await GetClaims()))
            {
                await siteSettingsProvider.SetValueAsync(d => d.MapDatePassword, value);
            }
        }

        private async Task<ClaimsWithSiteIdContract> GetClaims()
        {
            // A separate DI scope resolves the repository independently of this service's own
            // lifetime. The scope is disposed at the end of the method, and only the user's Id is
            // kept.
            using var scope = serviceProvider.CreateScope();

            var userRepository = scope.ServiceProvider.GetRequiredService<ISecurityEntitiesRepository<DomainModel.Entitites.User>>();
            // SingleAsync throws when no user, or more than one user, has the
            // LastLoginDateServiceExecutor type, so exactly one such user must exist.
            var user = await userRepository.GetMany(x => x.TypeOfUser == global::Common.Enums.EntityEnums.TypeOfUserEnum.LastLoginDateServiceExecutor).SingleAsync();

            // The claims are rebuilt on every call: CreateDate is the current UTC time and the
            // site is always the admin site.
            return new ClaimsWithSiteIdContract()
            {
                SiteId = SitesIds.AdminSiteId,
                TypeOfUser = (int)global::Common.Enums.EntityEnums.TypeOfUserEnum.LastLoginDateServiceExecutor,
                CreateDate = dateTimeProvider.GetUtcNow(),
                UserId = user.Id,
            };
        }
    }
}
