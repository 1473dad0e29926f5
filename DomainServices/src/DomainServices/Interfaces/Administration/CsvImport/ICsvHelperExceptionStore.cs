/*
 * Collects import errors in Errors; Add accepts a CsvHelperException and returns a bool result.
 */
using CsvHelper;
using DomainServices.Contracts.Administration.CsvImport;

namespace DomainServices.Interfaces.Administration.CsvImport;

internal interface ICsvHelperExceptionStore
{
    List<ImportErrorContract> Errors { get; }

    bool Add(CsvHelperException ex);
}
