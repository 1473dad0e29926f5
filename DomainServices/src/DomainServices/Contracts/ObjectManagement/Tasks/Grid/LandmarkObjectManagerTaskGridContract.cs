namespace DomainServices.Contracts.ObjectManagement.Tasks.Grid;

/// <summary>
/// Shared base for grid results, carrying the filter values.
/// </summary>
public abstract class LandmarkObjectManagerTaskGridContract
{
    public LandmarkObjectManagerTaskFilterContract AvailableValuesForFilter { get; set; }
}
