namespace DomainServices.Interfaces.Administration.CsvImport;

/// <summary>
/// Interface to use CsvImportFileRowNumber property in the contract that will be imported
/// </summary>
public interface ICsvImportContractWithRowNumber
{
    /// <summary>
    /// Row number in the source file, so import errors can point to the failing row.
    /// </summary>
    public int? CsvImportFileRowNumber { get; set; }
}
