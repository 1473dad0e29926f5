/*
 * Named factory for object stores. Validation and creation each come in a form using the
 * provider's own configuration and a form taking explicit settings.
 */
using DataLake.Abstractions.Configuration;

namespace DataLake.Abstractions.Storage;

public interface IDataLakeObjectStoreProvider
{
    string Name { get; }

    DataLakeConfigurationValidation ValidateConfiguration();

    DataLakeConfigurationValidation ValidateConfiguration(IReadOnlyDictionary<string, string> settings);

    IDataLakeObjectStore CreateStore();

    IDataLakeObjectStore CreateStore(IReadOnlyDictionary<string, string> settings);
}
