using System;

namespace DataLake.Abstractions.Storage;

/// <summary>
/// Describes an object stored in the data lake: its key, its size and when it was last written.
/// </summary>
public sealed record DataLakeObject(
    string Key,
    long SizeInBytes,
    DateTime LastModifiedUtc);
