using Backend.Tests.DomainModel;
using Common.Logging;
using Common.Security;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.History.LandmarkObject;
using DomainModel.Security;
using DomainServices.Repositories;
using DomainServices.Security;
using Microsoft.AspNetCore.Http;
using Moq;

namespace Backend.Tests.DomainServicesRules;

/// <summary>
/// One PostgreSQL database with the data model's tables and one site, reached as the program reaches
/// it: a site-scoped DataEntitiesContextProvider under the security context of an impersonated user,
/// and DataEntitiesRepository over it.
/// </summary>
public sealed class DomainServicesDatabaseFixture : IDisposable
{
    private readonly PostgresTestDatabase database = new();

    public Guid SiteId { get; } = Guid.NewGuid();

    /// <summary>A stored user of the site, e.g. the creator of test missions.</summary>
    public Guid UserId { get; } = Guid.NewGuid();

    public SecurityContextProvider SecurityContextProvider { get; } = new(new HttpContextAccessor());

    public DomainServicesDatabaseFixture()
    {
        using var context = new DataEntitiesContext(database.CreateConfigurationService());
        context.Database.EnsureCreated();
        context.Add(new Site { Id = SiteId, Code = "T", Name = "Test site", IsActive = true });
        context.Add(new User { Id = UserId, SiteId = SiteId, Name = "Tester" });
        context.SaveChanges();
    }

    public IDisposable SignIn() =>
        SecurityContextProvider.Impersonate(new ClaimsWithSiteIdContract { SiteId = SiteId, UserId = UserId, Roles = [] });

    public DataEntitiesContextProvider CreateContextProvider() => new(SecurityContextProvider, database.CreateConfigurationService(),
        Mock.Of<ILogger>(), new LogHistoryProvider([]), new ExternalAccessManager(new HttpContextAccessor()));

    public DataEntitiesRepository<T> Repository<T>(DataEntitiesContextProvider provider) where T : class, Framework.DataAccess.Entities.IEntity => new(provider);

    public void Dispose() => database.Dispose();
}

[CollectionDefinition(nameof(DomainServicesDatabaseFixture))]
public class DomainServicesDatabaseCollection : ICollectionFixture<DomainServicesDatabaseFixture>;
