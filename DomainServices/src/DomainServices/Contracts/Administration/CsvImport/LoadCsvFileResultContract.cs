/*
 * Carries parsed CSV headers, typed rows, a skip count and errors, and can convert itself into a
 * result with a different row type.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.CsvImport;

public class LoadCsvFileResultContract<T> : OperationResultContract
{
    public List<string> Headers { get; set; }
    public List<T> Rows { get; set; }
    public int Skipped { get; set; }
    public List<ImportErrorContract> Errors { get; set; }

    /// <summary>
    /// Casts each row to E, so a row that is not an E throws InvalidCastException, and a null Rows
    /// also throws.
    /// </summary>
    public LoadCsvFileResultContract<E> Cast<E>() =>
        new()
        {
            Headers = Headers,
            Rows = Rows.Cast<E>().ToList(),
            Skipped = Skipped,
            Errors = Errors,
            Message = Message,
            Success = Success
        };

    /// <summary>
    /// Replaces the rows, while headers and errors are shared by reference rather than copied.
    /// </summary>
    public LoadCsvFileResultContract<E> Cast<E>(List<E> rows) =>
        new()
        {
            Headers = Headers,
            Rows = rows,
            Skipped = Skipped,
            Errors = Errors,
            Message = Message,
            Success = Success
        };

    /// <summary>
    /// Union drops duplicates by reference, because ImportErrorContract defines no equality. For
    /// example, two existing errors plus three new ones, one of them the same instance, give four
    /// errors. A null errors argument throws.
    /// </summary>
    public LoadCsvFileResultContract<E> Cast<E>(List<E> rows, List<ImportErrorContract> errors) =>
        new()
        {
            Headers = Headers,
            Rows = rows,
            Skipped = Skipped,
            Errors = (Errors ?? new List<ImportErrorContract>()).Union(errors).ToList(),
            Message = Message,
            Success = Success
        };
}
