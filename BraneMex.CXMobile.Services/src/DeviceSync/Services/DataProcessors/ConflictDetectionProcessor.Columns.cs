/*
 * Positional record describing a column by name, data type string and nullability.
 */
using BraneMex.CXMobile.Services.DeviceSync.Models;

namespace BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;

internal record ColumnDefinition(
    string Name,
    string DataType,
    bool IsNullable
);
