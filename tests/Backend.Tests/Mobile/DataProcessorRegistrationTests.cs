using BraneMex.CXMobile.Services.CX5Api.Abstractions;
using BraneMex.CXMobile.Services.DataProcessors;
using BraneMex.CXMobile.Services.DeviceSync.Models;
using BraneMex.CXMobile.Services.DeviceSync.Services;
using BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Backend.Tests.Mobile;

public class DataProcessorRegistrationTests
{
    [Fact]
    public void Sync_service_gets_the_message_processor_before_the_catch_all()
    {
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["CommandX:CoreApi:BaseUrl"] = "http://127.0.0.1:5000" })
            .Build();
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddDataProcessorServices(configuration);

        using var provider = services.BuildServiceProvider();
        using var scope = provider.CreateScope();
        var processors = scope.ServiceProvider.GetServices<ISyncDataProcessor>().ToList();
        var newMessage = new Data(1, "PUT", "Message", Guid.NewGuid().ToString(), 1, new Dictionary<string, object>(), null, null);
        var otherTable = new Data(2, "PATCH", "Mission", Guid.NewGuid().ToString(), 2, new Dictionary<string, object>(), null, null);

        Assert.IsType<NewMessageRecordProcessor>(processors.First(p => p.CanProcessData(newMessage)));
        Assert.IsType<UnhandledRecordProcessor>(processors.First(p => p.CanProcessData(otherTable)));
        Assert.IsType<UnhandledRecordProcessor>(processors.Last());
        Assert.NotNull(scope.ServiceProvider.GetRequiredService<ICxCoreService>());
    }
}
