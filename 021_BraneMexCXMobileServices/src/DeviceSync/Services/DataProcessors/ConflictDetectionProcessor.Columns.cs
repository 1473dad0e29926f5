using BraneMex.CXMobile.Services.DeviceSync.Models;
using BraneMex.CXMobile.Services.DeviceSync.Services.Models;
using BraneMex.Databases.VistaDB;

namespace BraneMex.CXMobile.Services.DeviceSync.Services.DataProcessors;

/// <summary>
/// Describes one column by name, data type text and whether it accepts null.
/// </summary>
internal record ColumnDefinition(
    string Name,
    string DataType,
    bool IsNullable
);
