using System.Linq.Expressions;
using Common.Logging;
using Common.Security;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Repositories;
using DomainServices.Settings.AppSettings.Types;
using DomainServices.Settings.Core;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.Extensions.DependencyInjection;
using MockQueryable;
using Moq;

namespace Backend.Tests.Settings;

/// <summary>
/// Rules of the settings classes: the default of a setting when nothing is stored, a stored value
/// overriding it, read-only settings, and the way the providers pick a setting by its property.
/// The repositories answer from in-memory rows.
/// </summary>
public class SettingsRulesTests
{
    private static Mock<IRepository<T>> Repository<T>(params T[] rows) where T : class, Framework.DataAccess.Entities.IEntity
    {
        var repository = new Mock<IRepository<T>>();
        repository.Setup(r => r.GetAll()).Returns(rows.ToList().BuildMock());
        return repository;
    }

    private static ISecurityContextProvider SecurityContextProvider()
    {
        var provider = new Mock<ISecurityContextProvider>();
        provider.Setup(p => p.Impersonate(It.IsAny<ClaimsWithSiteIdContract>())).Returns(Mock.Of<IDisposable>());
        return provider.Object;
    }

    /// <summary>
    /// The site settings provider with the open-last-mission setting and the departments-usage
    /// setting registered, as the service container hands them out.
    /// </summary>
    private static SiteSettingsProvider CreateProvider(SiteSetting[] siteRows, DepartmentStation[] stations)
    {
        var services = new ServiceCollection();
        services.AddSingleton(new OpenLastMissionSetting(Repository(siteRows).Object, null, SecurityContextProvider(), null, null, Mock.Of<ILogger>()));
        services.AddSingleton(new DepartmentsUsageEnabledSetting(Repository(stations).Object));
        var siteSettings = new SiteSettings(new SettingsContext(services.BuildServiceProvider()));
        return new SiteSettingsProvider(siteSettings);
    }

    [Fact]
    public async Task OpenLastMission_IsOnForASiteThatStoresNothing()
    {
        var provider = CreateProvider([], []);

        var value = await provider.GetValueAsync(Guid.NewGuid(), s => s.OpenLastMissionSetting);

        Assert.True(value);
    }

    [Fact]
    public async Task StoredSiteValue_UnderThePropertyName_OverridesTheDefault()
    {
        var siteId = Guid.NewGuid();
        var provider = CreateProvider([new SiteSetting { SiteId = siteId, Key = "OpenLastMissionSetting", Value = "false" }], []);

        var value = await provider.GetValueAsync(siteId, s => s.OpenLastMissionSetting);

        Assert.False(value);
    }

    [Fact]
    public async Task ReadOnlyDepartmentsUsage_IsOnOnceAStationExists_ForAnyId()
    {
        var stations = new[] { new DepartmentStation { Id = Guid.NewGuid() } };
        var provider = CreateProvider([], stations);
        var setting = new DepartmentsUsageEnabledSetting(Repository(stations).Object);

        Assert.True(await provider.GetValueAsync(s => s.IsDepartmentsUsageEnabled));
        Assert.True(await setting.GetValueAsync(Guid.NewGuid(), "IsDepartmentsUsageEnabled"));
    }

    [Fact]
    public async Task SelectorThatIsNotASettingProperty_IsRejected()
    {
        var provider = CreateProvider([], []);
        Expression<Func<SiteSettings, IReadableSetting<bool>>> notAProperty = s => null;

        await Assert.ThrowsAsync<InvalidOperationException>(() => provider.GetValueAsync(notAProperty));
    }

    [Fact]
    public async Task UnreadableStoredAppSetting_FallsBackToTheDefaultLimit()
    {
        var key = "MaxInvalidLoginAttempts-" + Guid.NewGuid();
        var repository = new Mock<ISecurityEntitiesRepository<AppSetting>>();
        repository.Setup(r => r.GetAll()).Returns(new List<AppSetting> { new() { Id = Guid.NewGuid(), Key = key, Value = "{ not json" } }.BuildMock());
        var setting = new MaxInvalidLoginAttemptsAppSettings(repository.Object, null, Mock.Of<ILogger>());

        var value = await setting.GetValueAsync(key);

        Assert.Equal(5, value.MaxInvalidLoginAttempts);
    }

    [Fact]
    public async Task AppSetting_ReadForAnId_IsTheOneGlobalValue()
    {
        var key = "TubAnalysisUrl-" + Guid.NewGuid();
        var repository = new Mock<ISecurityEntitiesRepository<AppSetting>>();
        repository.Setup(r => r.GetAll()).Returns(new List<AppSetting> { new() { Id = Guid.NewGuid(), Key = key, Value = "\"http://127.0.0.1/tub\"" } }.BuildMock());
        var setting = new BranemexLiveTubAnalysisUrlAppSettings(repository.Object, null, Mock.Of<ILogger>());

        Assert.Equal("http://127.0.0.1/tub", await setting.GetValueAsync(Guid.NewGuid(), key));
    }
}
