/*
 * Positional record holding one sync entry's nullable fields, with a name-keyed value dictionary.
 */
using System.Collections.Generic;

namespace BraneMex.CXMobile.Services.DeviceSync.Models;

public record Data(
    int? op_id,
    string? op,
    string? type,
    string? id,
    int? tx_id,
    Dictionary<string, object>? data,
    object? metadata,
    object? old
);
