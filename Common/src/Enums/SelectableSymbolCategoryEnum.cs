/*
 * Symbol categories for symbol selection; each of the first thirteen is paired with an icon name
 * and a translation key through attributes.
 */
using Common.Attributes;

namespace Common.Enums;

/// <summary>
/// The values start at 1; All = 1 and the members continue up to ForLandmarkObject = 13;
/// the members after it (14 onward) are the categories used by the selectable symbol service.
/// </summary>
[GenerateClientEnum]
public enum SelectableSymbolCategoryEnum
{
    [Image("icon-ForcesAll")]
    [TranslationKey("Enum_SymbolCategoryEnum_All")]
    All = 1,

    [Image("icon-ForcesFire")]
    [TranslationKey("Enum_SymbolCategoryEnum_Fire")]
    Fire,

    [Image("icon-ForcesUSAR")]
    [TranslationKey("Enum_SymbolCategoryEnum_USAR")]
    USAR,

    [Image("icon-ForcesEMS")]
    [TranslationKey("Enum_SymbolCategoryEnum_EMS")]
    EMS,

    [Image("icon-ForcesPolice")]
    [TranslationKey("Enum_SymbolCategoryEnum_Police")]
    Police,

    [Image("icon-ForcesMilitary")]
    [TranslationKey("Enum_SymbolCategoryEnum_Army")]
    Army,

    [Image("icon-ForcesOther")]
    [TranslationKey("Enum_SymbolCategoryEnum_Other")]
    Other,

    /// <summary>
    /// Action, Command, People and Active reuse the icon-ForcesOther image of Other, so only their
    /// translation keys tell them apart.
    /// </summary>
    [Image("icon-ForcesOther")]
    [TranslationKey("Enum_SymbolCategoryEnum_Action")]
    Action,

    [Image("icon-ForcesOther")]
    [TranslationKey("Enum_SymbolCategoryEnum_Organogram")]
    Command,

    [Image("icon-ForcesOther")]
    [TranslationKey("Enum_SymbolCategoryEnum_People")]
    People,
    
    [Image("icon-ForcesOther")]
    [TranslationKey("Enum_SymbolCategoryEnum_Active")]
    Active,
    
    /// <summary>
    /// ForLandmarkObjectType (12) and ForLandmarkObject (13) share the same image and translation
    /// key, so they display identically.
    /// </summary>
    [Image("icon-ObjectManagement")]
    [TranslationKey("Enum_SymbolCategoryEnum_ObjectManagement")]
    ForLandmarkObjectType,
    
    [Image("icon-ObjectManagement")]
    [TranslationKey("Enum_SymbolCategoryEnum_ObjectManagement")]
    ForLandmarkObject,
    /// <summary>
    /// Damage continues implicitly at 14 and carries no attributes, like every member after it;
    /// counting on, MissionResourceGroup is 23 and Start is 35.
    /// </summary>
    Damage,
    OrganogramArea,
    EnforcementResourceVehicle,
    EnforcementResourcePerson,
    EnforcementResourceAnimal,
    EnforcementFinding,
    EnforcementCrimeScene,
    EnforcementFeatures,
    ExceptionalSituation,
    MissionResourceGroup,
    MissionResourceLandmarkObjectType,
    RittmeisterArea,
    NavigationRoute,
    ABC,
    Rescue,
    Logistics,
    MappingEntity,
    F_Symbol,
    Medical,
    Subsidiary,
    Task,
    Start,
    /// <summary>
    /// None is set explicitly to 0 at the end; because it comes last, it does not shift earlier
    /// implicit values, and the default value equals None.
    /// </summary>
    None = 0
}
