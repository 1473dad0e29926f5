namespace DomainServices.Interfaces.Reports.Internal.Subservices.Formatting;

/// <summary>
/// Turns enum values into translated report text.
/// </summary>
public interface IMessageReportFormatterService
{
    /// <summary>
    /// Returns the translated value for enum or the empty string if value is null.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if enum value is undefined.</exception>
    string GetEnumAsString<T>(T value) where T : struct, IConvertible;
    /// <summary>
    /// Returns the translated value for enum or the empty string if value is null.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if enum value is undefined.</exception>
    string GetEnumAsString<T>(T? nullableValue) where T : struct, IConvertible;
    /// <summary>
    /// Returns the translated value for enum or the empty string if value is null.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if enum value is undefined.</exception>
    string GetEnumAsString<T>(int? nullableValue) where T : struct, IConvertible;
}
