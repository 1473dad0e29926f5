/*
 * Fluent registration surface over an IServiceCollection for adding datasets and object store
 * provider types, returning a builder so calls chain.
 */
using DataLake.Abstractions.Datasets;
using DataLake.Abstractions.Storage;
using Microsoft.Extensions.DependencyInjection;

namespace DataLake.ServiceConfiguration;

public interface IDataLakeBuilder
{
    IServiceCollection Services { get; }

    IDataLakeBuilder AddDataset<TRecord>(IDataLakeDataset<TRecord> dataset)
        where TRecord : class, new();

    IDataLakeBuilder AddObjectStoreProvider<TProvider>()
        where TProvider : class, IDataLakeObjectStoreProvider;
}
