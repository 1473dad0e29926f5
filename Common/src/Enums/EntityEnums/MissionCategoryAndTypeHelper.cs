/*
 * Converts between a mission's separate category and type and the single flattened value offered
 * when a mission is created or edited, and narrows which flattened values may be picked. GetValue
 * folds a category and type into one value and GetSourceValues splits it back, but not
 * symmetrically: Els and SimulationTemplate come back as Mission and Simulation. The pick lists
 * start from EnumHelper.GetEnumContractList and drop entries by per-call rules. The static lists
 * at the end name the categories, types and ELS mission types that do not use resources.
 */
using Common.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Enums.EntityEnums;

/// <summary>
/// Used when creating a new mission to combine the difference of MissionCategory and MissionType, at creation both matter, but after creation only MissionCategory matters.
/// </summary>
public static class MissionCategoryAndTypeHelper
{
    /// <summary>
    /// Simulation_Standard, Mission_Template and Mission_Import are always left out of the creation
    /// list, and Mission_SpecialOperation is left out as well unless enableSpecialOperation is
    /// true.
    /// </summary>
    public static List<EnumContract<MissionCategoryAndTypeFlattened>> GetTypesAvailableForCreatingMission(bool enableSpecialOperation)
    {
        var restrictedTypesList = new List<MissionCategoryAndTypeFlattened> {
            MissionCategoryAndTypeFlattened.Simulation_Standard,
            MissionCategoryAndTypeFlattened.Mission_Template,
            MissionCategoryAndTypeFlattened.Mission_Import,
        };

        if (!enableSpecialOperation)
        {
            restrictedTypesList.Add(MissionCategoryAndTypeFlattened.Mission_SpecialOperation);
        }

        // The filter keeps the order of GetEnumContractList, so the result is that list minus
        // three or four entries.
        return EnumHelper.GetEnumContractList<MissionCategoryAndTypeFlattened>().Where(x => !restrictedTypesList.ToArray().Contains(x.Value)).ToList();
    }

    /// <summary>
    /// Returns a single entry, SpecialOperation, wrapped as an EnumContract.
    /// </summary>
    public static List<EnumContract<MissionTypeEnum>> GetTypesRestrictedForShareMission()
    {
        var restrictedTypesList = new MissionTypeEnum[] {
            MissionTypeEnum.SpecialOperation
        };

        return restrictedTypesList.Select(x => new EnumContract<MissionTypeEnum>(x)).ToList();
    }

    public static List<EnumContract<MissionCategoryAndTypeFlattened>> GetTypesAvailableForEditMission(MissionCategoryEnum missionCategory, MissionTypeEnum missionType)
    {
        var enumContractList = EnumHelper.GetEnumContractList<MissionCategoryAndTypeFlattened>();

        // Category is checked before type. Any Simulation mission may only keep
        // Simulation_Standard, even with type Training. A non-simulation Training mission may only
        // keep Mission_Training. Every other mission may move among all values except those two.
        // Example: Mission with Fire yields everything but Simulation_Standard and
        // Mission_Training, including Mission_Template and Mission_Import.
        enumContractList =
            missionCategory == MissionCategoryEnum.Simulation ? enumContractList.Where(x => x.Value == MissionCategoryAndTypeFlattened.Simulation_Standard).ToList()
            : missionType != MissionTypeEnum.Training ? enumContractList.Where(x => x.Value != MissionCategoryAndTypeFlattened.Simulation_Standard && x.Value != MissionCategoryAndTypeFlattened.Mission_Training).ToList()
            : enumContractList.Where(x => x.Value == MissionCategoryAndTypeFlattened.Mission_Training).ToList();

        return enumContractList.ToList();
    }

    /// <summary>
    /// Every Mission_* value returns category Mission and Simulation_Standard returns Simulation,
    /// so an Els or SimulationTemplate pair passed through GetValue does not come back unchanged;
    /// an unmapped value throws.
    /// </summary>
    public static MissionCategoryAndType GetSourceValues(MissionCategoryAndTypeFlattened missionCategoryAndTypeFlattened)
    {
        return missionCategoryAndTypeFlattened switch
        {
            MissionCategoryAndTypeFlattened.Mission_Template => new MissionCategoryAndType(MissionCategoryEnum.MissionTemplate, MissionTypeEnum.Standard),
            MissionCategoryAndTypeFlattened.Mission_Standard => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.Standard),
            MissionCategoryAndTypeFlattened.Mission_Import => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.Import),
            MissionCategoryAndTypeFlattened.Mission_SpecialOperation => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.SpecialOperation),
            MissionCategoryAndTypeFlattened.Mission_Fire => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.Fire),
            MissionCategoryAndTypeFlattened.Mission_Technical => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.Technical),
            MissionCategoryAndTypeFlattened.Mission_Hazmat => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.Hazmat),
            MissionCategoryAndTypeFlattened.Mission_EMS => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.EMS),
            MissionCategoryAndTypeFlattened.Mission_Other => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.Other),
            MissionCategoryAndTypeFlattened.Mission_Training => new MissionCategoryAndType(MissionCategoryEnum.Mission, MissionTypeEnum.Training),
            MissionCategoryAndTypeFlattened.Simulation_Standard => new MissionCategoryAndType(MissionCategoryEnum.Simulation, MissionTypeEnum.Standard),
            _ => throw new NotImplementedException("Missing MissionCategoryAndType mapping"),
        };
    }

    public static MissionCategoryAndTypeFlattened GetValue(MissionCategoryEnum missionCategory, MissionTypeEnum missionType)
    {
        // Simulation and SimulationTemplate give Simulation_Standard whatever the type, and
        // MissionTemplate gives Mission_Template whatever the type.
        switch (missionCategory)
        {
            case MissionCategoryEnum.Simulation:
            case MissionCategoryEnum.SimulationTemplate:
                return MissionCategoryAndTypeFlattened.Simulation_Standard;
            case MissionCategoryEnum.MissionTemplate:
                return MissionCategoryAndTypeFlattened.Mission_Template;
            // Mission and Els share one per-type mapping; an unlisted type breaks out to the
            // throw.
            case MissionCategoryEnum.Mission:
            case MissionCategoryEnum.Els:
                switch (missionType)
                {
                    case MissionTypeEnum.Standard:
                        return MissionCategoryAndTypeFlattened.Mission_Standard;
                    case MissionTypeEnum.Import:
                        return MissionCategoryAndTypeFlattened.Mission_Import;
                    case MissionTypeEnum.SpecialOperation:
                        return MissionCategoryAndTypeFlattened.Mission_SpecialOperation;
                    case MissionTypeEnum.Fire:
                        return MissionCategoryAndTypeFlattened.Mission_Fire;
                    case MissionTypeEnum.Technical:
                        return MissionCategoryAndTypeFlattened.Mission_Technical;
                    case MissionTypeEnum.Hazmat:
                        return MissionCategoryAndTypeFlattened.Mission_Hazmat;
                    case MissionTypeEnum.EMS:
                        return MissionCategoryAndTypeFlattened.Mission_EMS;
                    case MissionTypeEnum.Other:
                        return MissionCategoryAndTypeFlattened.Mission_Other;
                    case MissionTypeEnum.Training:
                        return MissionCategoryAndTypeFlattened.Mission_Training;
                    default:
                        break;
                }
                break;
        }
        // Reached for OrganogramTemplate, undefined categories, or an unlisted type under Mission
        // or Els.
        throw new NotImplementedException("Missing MissionCategoryAndType mapping");
    }

    //some mission type do not want to use resources
    public static List<MissionCategoryEnum> IgnoresResourceUsageMissionCategories = new List<MissionCategoryEnum>() {
        MissionCategoryEnum.Simulation,
        MissionCategoryEnum.SimulationTemplate,
        MissionCategoryEnum.MissionTemplate
    };

    //some mission type do not want to use resources
    public static List<MissionTypeEnum> IgnoresResourceUsageMissionTypes = new List<MissionTypeEnum>() {
        MissionTypeEnum.Training
    };

    /// <summary>
    /// The element type is nullable so a nullable ELS mission type can be tested with Contains
    /// directly; null is not listed, so a missing type does not match.
    /// </summary>
    public static List<ElsMissionTypeEnum?> IgnoresResourceUsageELSMissionTypes = new List<ElsMissionTypeEnum?>() {
        ElsMissionTypeEnum.POL_BAO
    };
}
