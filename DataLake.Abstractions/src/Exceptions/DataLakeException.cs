using System;

namespace DataLake.Abstractions.Exceptions;

/// <summary>
/// Raised when the data lake cannot carry out an operation, either because it is unavailable or because
/// the underlying provider reports a failure.
/// </summary>
public class DataLakeException : Exception
{
    /// <inheritdoc/>
    public DataLakeException(string message) : base(message) { }

    /// <inheritdoc/>
    public DataLakeException(string message, Exception innerException) : base(message, innerException) { }
}
