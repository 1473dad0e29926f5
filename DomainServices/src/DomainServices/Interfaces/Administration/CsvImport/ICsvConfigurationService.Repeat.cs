/*
 * Gives two ways to build a CsvHelper CsvConfiguration: from an import contract plus entity
 * fields, or from a load contract alone.
 */
using CsvHelper.Configuration;
using DomainServices.Contracts.Administration.CsvImport;

namespace DomainServices.Interfaces.Administration.CsvImport;

internal interface ICsvConfigurationService
{
    CsvConfiguration Get(ImportCsvFileContract importCsvFileContract, List<FieldInfoContract> entityFields);
    CsvConfiguration Get(LoadCsvFileContract loadCsvFileContract);
}
