/*
 * Reports a map's status for a user: its identity, mission and optional number, who is editing it,
 * its streaming mode, whether it is in view mode, and permission flags for edit, takeover, view,
 * delete, restore and rename.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps;

public class MapStatusResultContract
{
    public Guid MapId { get; set; }
    
    public Guid MissionId { get; set; }

    public string Name { get; set; }

    public bool HasEditingUser { get; set; }

    public Guid? EditingUserId { get; set; }

    public string EditingUserName { get; set; }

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
