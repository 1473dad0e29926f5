/*
 * Validates each dataset and registers it in the service collection. One concrete sink singleton
 * per dataset is exposed through forwarding factories as both the typed ingestor and the untyped
 * sink, next to a typed reader.
 */
using DataLake.Abstractions.Datasets;
using DataLake.Abstractions.Exceptions;
using DataLake.Abstractions.Ingest;
using DataLake.Abstractions.Query;
using DataLake.Abstractions.Storage;
using DataLake.Internal;
using Microsoft.Extensions.DependencyInjection;

namespace DataLake.ServiceConfiguration;

/// <summary>
/// The sealed implementation of the DataLake service builder.
/// </summary>
/// <param name="services">The service collection to register into.</param>
internal sealed class DataLakeBuilder(IServiceCollection services) : IDataLakeBuilder
{
  /// <summary>
  /// The set ignores case, so names that differ only in case count as duplicates.
  /// </summary>
  private readonly HashSet<string> registeredDatasets = new(StringComparer.OrdinalIgnoreCase);

  /// <inheritdoc />
  public IServiceCollection Services { get; } = services;

  /// <inheritdoc />
  public IDataLakeBuilder AddDataset<TRecord>(IDataLakeDataset<TRecord> dataset)
    where TRecord : class, new()
  {
    ArgumentNullException.ThrowIfNull(dataset);

    if (!DataLakeDatasetName.IsValid(dataset.Name))
    {
      throw new DataLakeException($"'{dataset.Name}' is not a valid dataset name. Dataset names must be lower case and may contain letters, digits and dashes, starting with a letter or digit.");
    }

    // Add returns false on a duplicate, so one call both checks and records the name.
    if (!registeredDatasets.Add(dataset.Name))
    {
      throw new DataLakeException($"A dataset named '{dataset.Name}' is already registered. Dataset names must be unique, because they determine where records are written.");
    }

    Services.AddSingleton(dataset);
    Services.AddSingleton<DataLakeDatasetSink<TRecord>>();
    // Forwarding to the concrete singleton makes both interfaces resolve to the same instance;
    // registering the type directly would create separate instances.
    Services.AddSingleton<IDataLakeIngestor<TRecord>>(serviceProvider => serviceProvider.GetRequiredService<DataLakeDatasetSink<TRecord>>());
    Services.AddSingleton<IDataLakeDatasetSink>(serviceProvider => serviceProvider.GetRequiredService<DataLakeDatasetSink<TRecord>>());
    Services.AddSingleton<IDataLakeReader<TRecord>, DataLakeDatasetReader<TRecord>>();

    return this;
  }

  /// <inheritdoc />
  public IDataLakeBuilder AddObjectStoreProvider<TProvider>()
    where TProvider : class, IDataLakeObjectStoreProvider
  {
    // AddSingleton rather than TryAdd, so several providers accumulate and CreateRuntime sees all
    // of them through GetServices.
    Services.AddSingleton<IDataLakeObjectStoreProvider, TProvider>();
    return this;
  }
}
