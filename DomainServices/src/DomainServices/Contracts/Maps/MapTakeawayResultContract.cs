using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Maps;

/// <summary>
/// Result of taking a map away from its editor.
/// </summary>
public class MapTakeawayResultContract: OperationResultContract
{
    public string MapId { get; set; }

    /// <summary>
    /// If true, the environment is switched to View mode, instead of closing the tab as in a successful result.
    /// </summary>
    public bool IsViewMode { get; set; }

    /// <summary>
    /// Map id defaults to empty, not null.
    /// </summary>
    public MapTakeawayResultContract(bool success, string message = "", string mapId = "", bool isViewMode = false) : base(success, message)
    {
        MapId = mapId;
        IsViewMode = isViewMode;
    }
}
