// Stand-in for the translation resource classes (SharedResources, BaseEnumeration, Resources,
// Symbol) whose resource files are not part of this tree. The enums name their translation keys
// with nameof(Translation.<Class>.<Key>); each member here is that key, and its value is the key.
namespace Translation;

public static class SharedResources
{
    public const string CommonEnum_Alarmed = nameof(CommonEnum_Alarmed);
    public const string CommonEnum_Available = nameof(CommonEnum_Available);
    public const string CommonEnum_Break = nameof(CommonEnum_Break);
    public const string CommonEnum_Defect = nameof(CommonEnum_Defect);
    public const string CommonEnum_Dispatch = nameof(CommonEnum_Dispatch);
    public const string CommonEnum_Finished = nameof(CommonEnum_Finished);
    public const string CommonEnum_InMission = nameof(CommonEnum_InMission);
    public const string CommonEnum_InStaging = nameof(CommonEnum_InStaging);
    public const string CommonEnum_Mission = nameof(CommonEnum_Mission);
    public const string CommonEnum_OnFinished = nameof(CommonEnum_OnFinished);
    public const string CommonEnum_OnMarch = nameof(CommonEnum_OnMarch);
    public const string CommonEnum_OnPhone = nameof(CommonEnum_OnPhone);
    public const string CommonEnum_Planned = nameof(CommonEnum_Planned);
    public const string CommonEnum_Sleeping = nameof(CommonEnum_Sleeping);
    public const string CommonEnum_Staging = nameof(CommonEnum_Staging);
    public const string Enum_MissionResourceState = nameof(Enum_MissionResourceState);
    public const string Enum_ResourceStreamType_BraneMexLive = nameof(Enum_ResourceStreamType_BraneMexLive);
    public const string Enum_ResourceStreamType_Fpv = nameof(Enum_ResourceStreamType_Fpv);
    public const string Enum_ResourceStreamType_Ir = nameof(Enum_ResourceStreamType_Ir);
    public const string Enum_ResourceStreamType_Rgb = nameof(Enum_ResourceStreamType_Rgb);
    public const string Enum_StagingResourceState = nameof(Enum_StagingResourceState);
}

public static class BaseEnumeration
{
    public const string Enum_ResourceServices = nameof(Enum_ResourceServices);
    public const string Enum_SimulationMessageGrade = nameof(Enum_SimulationMessageGrade);
    public const string Enum_SymbolCategoryEnum_Action = nameof(Enum_SymbolCategoryEnum_Action);
    public const string Enum_SymbolCategoryEnum_Active = nameof(Enum_SymbolCategoryEnum_Active);
    public const string Enum_SymbolCategoryEnum_Army = nameof(Enum_SymbolCategoryEnum_Army);
    public const string Enum_SymbolCategoryEnum_CBuilding = nameof(Enum_SymbolCategoryEnum_CBuilding);
    public const string Enum_SymbolCategoryEnum_EMS = nameof(Enum_SymbolCategoryEnum_EMS);
    public const string Enum_SymbolCategoryEnum_Fire = nameof(Enum_SymbolCategoryEnum_Fire);
    public const string Enum_SymbolCategoryEnum_ObjectManagement = nameof(Enum_SymbolCategoryEnum_ObjectManagement);
    public const string Enum_SymbolCategoryEnum_Organogram = nameof(Enum_SymbolCategoryEnum_Organogram);
    public const string Enum_SymbolCategoryEnum_Other = nameof(Enum_SymbolCategoryEnum_Other);
    public const string Enum_SymbolCategoryEnum_People = nameof(Enum_SymbolCategoryEnum_People);
    public const string Enum_SymbolCategoryEnum_Police = nameof(Enum_SymbolCategoryEnum_Police);
    public const string Enum_SymbolCategoryEnum_Resources = nameof(Enum_SymbolCategoryEnum_Resources);
    public const string Enum_SymbolCategoryEnum_USAR = nameof(Enum_SymbolCategoryEnum_USAR);
    public const string OrganogramAreaDetailsView_LabelSymbol = nameof(OrganogramAreaDetailsView_LabelSymbol);
    public const string ResourceServices_All = nameof(ResourceServices_All);
    public const string ResourceServices_Army = nameof(ResourceServices_Army);
    public const string ResourceServices_EMS = nameof(ResourceServices_EMS);
    public const string ResourceServices_Fire = nameof(ResourceServices_Fire);
    public const string ResourceServices_Other = nameof(ResourceServices_Other);
    public const string ResourceServices_Police = nameof(ResourceServices_Police);
    public const string ResourceServices_Usar = nameof(ResourceServices_Usar);
    public const string SE_Communication = nameof(SE_Communication);
    public const string SE_administrative_levels = nameof(SE_administrative_levels);
    public const string SE_fire_protection = nameof(SE_fire_protection);
    public const string SE_management = nameof(SE_management);
    public const string SE_personnel_care = nameof(SE_personnel_care);
    public const string SE_rescue_service_medical_service_health_care = nameof(SE_rescue_service_medical_service_health_care);
    public const string SE_stationary = nameof(SE_stationary);
    public const string SE_supply_and_logistics = nameof(SE_supply_and_logistics);
    public const string SE_tactical_company = nameof(SE_tactical_company);
    public const string SE_tactical_resource = nameof(SE_tactical_resource);
    public const string SE_veterinary = nameof(SE_veterinary);
}

public static class Resources
{
    public const string ResourceManagementReport_MissionName = nameof(ResourceManagementReport_MissionName);
    public const string ResourceManagementReport_StagingName = nameof(ResourceManagementReport_StagingName);
}

public static class Symbol
{
    public const string SE_none = nameof(SE_none);
    public const string SE_stationary = nameof(SE_stationary);
}
