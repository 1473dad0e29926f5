using Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.Administration.CsvImport;

/// <summary>
/// Service used for csv import file uniqueness validation.
/// </summary>
public interface ICsvImportUniquenessValidationService
{
    /// <summary>
    /// Makes validation on loaded csv items and reports fail info if some errors are present
    /// </summary>
    IEnumerable<ValidationError> Check<T>(IEnumerable<T> loadedItems, bool hasHeaderRecord)
        where T : IFormInputContract;
}
