using DataLake.Abstractions.Configuration;
using DataLake.Abstractions.Status;
using DataLake.Internal;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;

namespace DataLake.ServiceConfiguration;

/// <summary>
/// Contains extension methods to setup the DataLake engine into a <see cref="IServiceCollection"/>.
/// </summary>
public static class DataLakeServiceCollectionExtensions
{
  /// <summary>
  /// Adds all services to the specified <see cref="IServiceCollection"/> to gain access to the DataLake engine.
  /// </summary>
  /// <param name="services">The service collection.</param>
  /// <param name="configuration">The configuration. The "DataLake" section is bound to the options.</param>
  /// <returns>An <see cref="IDataLakeBuilder"/> to register the datasets together with their sinks and readers.</returns>
  public static IDataLakeBuilder AddDataLake(this IServiceCollection services, IConfiguration configuration)
  {
    services.Configure<DataLakeOptions>(configuration.GetSection("DataLake"));

    // TryAdd keeps any clock, key builder, accessor, runtime or status provider that the host
    // registered before this call.
    services.TryAddSingleton(TimeProvider.System);
    // The instance id is created once, on the first resolution of the key builder.
    services.TryAddSingleton(_ => new DataLakeObjectKeyBuilder(DataLakeObjectKeyBuilder.CreateInstanceId()));
    services.TryAddSingleton<DataLakeObjectStoreAccessor>();
    // The factory runs on first resolution, so providers added later through the returned builder
    // are still included.
    services.TryAddSingleton(CreateRuntime);
    services.TryAddSingleton<IDataLakeStatusProvider, DataLakeStatusProvider>();

    services.AddHostedService<DataLakeFlushService>();

    return new DataLakeBuilder(services);
  }

  /// <summary>
  /// Creates the singleton DataLake runtime and evaluates it against the registered object store providers.
  /// </summary>
  private static DataLakeRuntime CreateRuntime(IServiceProvider serviceProvider)
  {
    // Status is evaluated against the options current at that moment. CurrentValue is read once
    // here, not tracked.
    var options = serviceProvider.GetRequiredService<Microsoft.Extensions.Options.IOptionsMonitor<DataLakeOptions>>().CurrentValue;
    var providers = serviceProvider.GetServices<Abstractions.Storage.IDataLakeObjectStoreProvider>();

    var runtime = new DataLakeRuntime();
    runtime.Update(DataLakeStatusEvaluator.Evaluate(options, providers));

    return runtime;
  }
}
