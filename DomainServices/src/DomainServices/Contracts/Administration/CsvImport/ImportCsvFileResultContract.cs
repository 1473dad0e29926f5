/*
 * Adds counts of skipped, added and updated rows, per-row errors and an exception message to the
 * shared operation result.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.CsvImport;

public class ImportCsvFileResultContract : OperationResultContract
{
    public int Skipped { get; set; }
    public int Added { get; set; }
    public int Updated { get; set; }
    public List<ImportErrorContract> Errors { get; set; }
    public string ExceptionMessage { get; set; }
}
