using DomainServices.Contracts.Administration.AppSettings;

namespace DomainServices.Services.DataLakeConfiguration;

public interface IDataLakeConfigurationReader
{
    /// <summary>
    /// Returns the late initialized configuration
    /// </summary>
    Task<DataLakeConfigurationSettings> ReadAsync();
}
