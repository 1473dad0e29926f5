using Common.Enums;

namespace DomainServices.Contracts.Administration.CsvImport;

/// <summary>
/// One import problem, located by row and column of the source file.
/// </summary>
public class ImportErrorContract
{
    public int Row { get; set; }
    public int Column { get; set; }
    public string Value { get; set; }
    /// <summary>
    /// HeaderRecord from the csv file.<br />
    /// In case <see cref="CsvImportCustomErrorEnum"/> is used the displayed value is the combination of both CsvField + CsvColumnMappingField
    /// </summary>
    public string CsvField { get; set; }
    /// <summary>
    /// Column name from the entity
    /// </summary>
    public string CsvColumnMappingField { get; set; }
    /// <summary>
    /// Custom errors do not have anything to do with the file anymore. <br />
    /// UniqueValueError for example is when we try to import a user but with the same username as existing one.
    /// </summary>
    public CsvImportCustomErrorEnum? CustomError { get; set; }
}
