using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Handlers;
using Microsoft.Extensions.DependencyInjection;

namespace Backend.Tests.Synchronization;

/// <summary>
/// The keyed handler factories of the program's container (ContainerBuilderExtensions), as the
/// synchronization event matcher calls them.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class SynchronizationEventHandlerFactoryTests(RestApiHostFixture host)
{
    [Fact]
    public void Events_of_two_categories_in_one_scope_get_each_its_own_handler()
    {
        using var scope = host.NewRequest();
        var handlerFor = scope.ServiceProvider.GetRequiredService<Func<SynchronizationEventCategory, ISynchronizationEventHandler>>();

        Assert.IsType<UserSynchronizationEventHandler>(handlerFor(SynchronizationEventCategory.User));
        Assert.IsType<RadioChannelSynchronizationEventHandler>(handlerFor(SynchronizationEventCategory.RadioChannel));
    }
}
