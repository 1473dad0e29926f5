namespace Common.Enums.EntityEnums;

public static class MissionCategoryEnumHelper
{
    /// <param name="isSimulationEnabled">
    /// If true all categories will be returned, if false only mission
    /// </param>
    public static MissionCategoryEnum[] GetMissionCategories(bool isSimulationEnabled)
    {
        // Builds a list with an optional entry and then drops the nulls. With simulation disabled,
        // the result is just Mission.
        return new MissionCategoryEnum?[]
            {
                MissionCategoryEnum.Mission,
                isSimulationEnabled ? MissionCategoryEnum.Simulation : null,
            }
            .Where(x => x != null)
            .Select(x => x!.Value)
            .ToArray();
    }

    public static MissionCategoryEnum[] GetElsCategories()
    {
        return
            [
                MissionCategoryEnum.Els,
            ];
    }

    /// <summary>
    /// These are public mutable arrays. Writing to an element changes the list for every caller.
    /// </summary>
    public static readonly MissionCategoryEnum[] CategoriesForMapMarkers = new[]
    {
        MissionCategoryEnum.Mission,
        MissionCategoryEnum.Els,
        MissionCategoryEnum.Simulation
    };

    public static readonly MissionCategoryEnum[] CategoriesForListForSwitch = new[]
    {
        MissionCategoryEnum.Mission,
        MissionCategoryEnum.Simulation,
    };

    // This purely exists because we cannot in some instances depend
    // on dependency injection (for instance within a static extension method).
    public static readonly MissionCategoryEnum[] DefaultCategoriesForRestApi = new[]
    {
        MissionCategoryEnum.Mission,
        MissionCategoryEnum.Els
    };
}
