/*
 * Status of one map: identifiers, name, the editing user if any, streaming mode, permission flags,
 * view mode and an optional number.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapStatusResultRestApiContract
{
    public Guid MapId { get; set; }

    public Guid MissionId { get; set; }

    public string? Name { get; set; }

    /// <summary>
    /// HasEditingUser is a separate flag from the nullable EditingUserId and EditingUserName; no
    /// code here keeps the three consistent.
    /// </summary>
    public bool HasEditingUser { get; set; }
    public Guid? EditingUserId { get; set; }
    public string? EditingUserName { get; set; }

    public MapStreamingMode? StreamingMode { get; set; }

    public bool CanEdit { get; set; }

    public bool CanTakeover { get; set; }

    public bool CanView { get; set; }

    public bool CanDelete { get; set; }

    public bool CanRestore { get; set; }

    public bool CanRename { get; set; }

    public bool IsViewMode { get; set; }

    public int? Number { get; set; }
}
