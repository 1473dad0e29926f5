/*
 * Builds CsvHelper configurations, one from the options for loading a file and one for importing
 * its rows into entity fields.
 */
using CsvHelper.Configuration;

using System.Collections.Generic;
using DomainServices.Contracts.Administration.CsvImport;

namespace DomainServices.Interfaces.Administration.CsvImport;

public interface ICsvConfigurationService
{
    CsvConfiguration Get(LoadCsvFileContract loadCsvFileContract);

    CsvConfiguration Get(ImportCsvFileContract importCsvFileContract, List<FieldInfoContract> entityFields);
}
