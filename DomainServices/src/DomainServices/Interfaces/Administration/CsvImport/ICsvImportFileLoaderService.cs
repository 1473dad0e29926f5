/*
 * Loads a CSV file into typed results with a supplied CsvConfiguration, and converts XML input
 * into a load contract of the same type.
 */
using CsvHelper.Configuration;
using DomainServices.Contracts.Administration.CsvImport;

namespace DomainServices.Interfaces.Administration.CsvImport;

internal interface ICsvImportFileLoaderService
{
    /// <summary>
    /// fieldMappings is optional and is null when a caller leaves it out.
    /// </summary>
    Task<LoadCsvFileResultContract<T>> Load<T>(LoadCsvFileContract loadCsvFileContract, CsvConfiguration csvConfiguration, List<FieldMappingContract> fieldMappings = null);
    Task<T> ConvertXmlToCsvFileContract<T>(T importCsvFileContract) where T : LoadCsvFileContract;
}
