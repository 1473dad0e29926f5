/*
 * Holds what one role may do as one bit set per feature area. Each of the 35 properties has a
 * [Flags] enum type whose named members, apart from None and _All, are distinct powers of two, so
 * rights combine with bitwise OR and are tested with a bitwise AND or HasFlag. The nested enums
 * define the bits for each area, and seven resource-management properties share a single enum
 * type. An instance starts empty, or is filled from plain integers or from typed enum values; both
 * filling constructors take their 35 arguments in the same order, which differs from the order in
 * which the properties are declared.
 */
using System;
using Common.Attributes;

namespace Common.Roles;

/// <summary>
/// All state of an instance lives in the 35 enum auto-properties below, so marking the class
/// Serializable lets the runtime serializers that honour this attribute carry the whole set of
/// rights.
/// </summary>
[Serializable]
public class RoleRights
{
    /// <summary>
    /// Until set, each right property holds 0, which is None; a value may combine several members,
    /// for example Read | Print = 0x1 | 0x8 = 0x9 for missions.
    /// </summary>
    public EMissionRights MissionRights { get; set; }
    public EMissionTemplateRights MissionTemplateRights { get; set; }
    public EMessageTasksRights MessageTasksRights { get; set; }
    /// <summary>
    /// The name ends in Rights, but the type is EMessageTasksAllowedRecipients. Its constructor
    /// argument is the second one, not the fourth as this declaration order would suggest.
    /// </summary>
    public EMessageTasksAllowedRecipients MessageTasksAllowedRecipientsRights { get; set; }
    public EOrganogramRights OrganogramRights { get; set; }
    public EOrganogramTemplateRights OrganogramTemplateRights { get; set; }
    /// <summary>
    /// Each of the six categories holds its own independent bit set of the same enum type, so
    /// granting Write for one category leaves the others unchanged; nothing in this class merges
    /// them.
    /// </summary>
    public EResourceManagementRights ResourceManagement_FIRE_Rights { get; set; }
    public EResourceManagementRights ResourceManagement_USAR_Rights { get; set; }
    public EResourceManagementRights ResourceManagement_EMS_Rights { get; set; }
    public EResourceManagementRights ResourceManagement_POLICE_Rights { get; set; }
    public EResourceManagementRights ResourceManagement_ARMY_Rights { get; set; }
    public EResourceManagementRights ResourceManagement_OTHER_Rights { get; set; }
    public EVictimsRights VictimsRights { get; set; }
    public EStationCockpitRights StationCockpitRights { get; set; }
    public ECockpitRights CockpitRights { get; set; }
    public ETacticalMapRights TacticalMapRights { get; set; }
    /// <summary>
    /// Declared apart from the six per-category properties but of the same enum type; it is stored
    /// as a separate value and is not derived from them.
    /// </summary>
    public EResourceManagementRights ResourceManagement_ALL_Rights { get; set; }
    public ESymbolToolboxRights SymbolToolboxRights { get; set; }
    public EMissionElsRights MissionElsRights { get; set; }
    public ECRMRights CrmRights { get; set; }
    public ESimulatorRights SimulatorRights { get; set; }
    public EDocumentArchiveRights DocumentArchiveRights { get; set; }
    public ESevereWeatherRights SevereWeatherRights { get; set; }
    public ESiteRights SiteRights { get; set; }
    public ELandmarkObjectOverviewRights LandmarkObjectOverviewRights { get; set; }
    public ELandmarkObjectBasicDataRights LandmarkObjectBasicDataRights { get; set; }
    public ELandmarkObjectContactsRights LandmarkObjectContactsRights { get; set; }
    public ELandmarkObjectFireDepartmentRights LandmarkObjectFireDepartmentRights { get; set; }
    public ELandmarkObjectPreventiveFpRights LandmarkObjectPreventiveFpRights { get; set; }
    public ELandmarkObjectRescueRights LandmarkObjectRescueRights { get; set; }
    public ELandmarkObjectHazardsRights LandmarkObjectHazardsRights { get; set; }
    public ELandmarkObjectDocumentsRights LandmarkObjectDocumentsRights { get; set; }
    public EOverviewFilterRights OverviewFilterRights { get; set; }
    public ELogisticsRights LogisticsRights { get; set; }
    public EChecklistsRights ChecklistsRights { get; set; }

    /// <summary>
    /// Example: Read | Write | Delete = 0x1 + 0x2 + 0x40 = 0x43, which is 67 as an integer, the
    /// value the int constructor needs in order to produce that combination.
    /// </summary>
    [Flags]
    public enum EMissionRights
    {
        /// <summary>
        /// None is the empty set, and HasFlag(None) returns true for any value, so test for no
        /// rights by equality with None, not with HasFlag.
        /// </summary>
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Lock = 0x4,
        Print = 0x8,
        Import = 0x10,
        Export = 0x20,
        Delete = 0x40,
        Share = 0x80,
        /// <summary>
        /// Unlock is a separate bit from Lock, so holding one of them grants nothing about the
        /// other.
        /// </summary>
        Unlock = 0x100,
    }

    /// <summary>
    /// In this enum the lowest bit is Use, not Read, and Share and Import sit at other positions
    /// than in EMissionRights; bit values never carry over between enums.
    /// </summary>
    [Flags]
    public enum EMissionTemplateRights
    {
        None = 0,
        Use = 0x1,
        Write = 0x2,
        Delete = 0x4,
        Share = 0x8,
        Import = 0x10,
        Export = 0x20,
    }

    /// <summary>
    /// The bits run from 0x1 to 0x400 without gaps, eleven named members in all.
    /// </summary>
    [Flags]
    public enum EMessageTasksRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Overview = 0x8,
        CanChangeDiaryMode = 0x10,
        IncomingMailMonitoring = 0x20,
        In = 0x40,
        Out = 0x80,
        Note = 0x100,
        /// <summary>
        /// Szenariensystem, bestimmt ob der Benutzer geplante Aufgaben sehen darf
        /// </summary>
        Planned = 0x200,
        CanPauseOverview = 0x400,
    }

    /// <summary>
    /// Of the nested enums in this class, only this one carries GenerateClientEnum.
    /// </summary>
    [GenerateClientEnum]
    [Flags]
    public enum EMessageTasksAllowedRecipients
    {
        None = 0,
        Functions = 0x1,
        Departments = 0x2,
        Resources = 0x4,
        Organogram = 0x8,
        ReceiverGroups = 0x10,
        ExternalFunctions = 0x20,
        MissionReceivers = 0x40,
        /// <summary>
        /// 127 = 0x7F is the OR of the seven single members from 0x1 to 0x40. A recipient kind
        /// added at 0x80 would not be part of _All unless this value became 255.
        /// </summary>
        _All = 127,
    }

    [Flags]
    public enum EOrganogramRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Delete = 0x8,
        AreaOverview = 0x10,
        Sublevels = 0x20,
    }

    [Flags]
    public enum EOrganogramTemplateRights
    {
        None = 0,
        Use = 0x1,
        Write = 0x2,
        Delete = 0x4,
    }

    /// <summary>
    /// The enum type shared by the seven resource-management properties. With all seven bits set, a
    /// value is 0x7F.
    /// </summary>
    [Flags]
    public enum EResourceManagementRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Delete = 0x8,
        ViewStream = 0x10,
        ViewTelemetry = 0x20,
        CoordinationHead = 0x40
    }

    [Flags]
    public enum EVictimsRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Delete = 0x8,
        Import = 0x10,
        Export = 0x20,
    }

    /// <summary>
    /// Only None and Read are defined, so a value of 0 or 1 covers every named state; the same
    /// holds for ECockpitRights and ESymbolToolboxRights below.
    /// </summary>
    [Flags]
    public enum EStationCockpitRights
    {
        None = 0,
        Read = 0x1
    }

    [Flags]
    public enum ECockpitRights
    {
        None = 0,
        Read = 0x1
    }

    /// <summary>
    /// MapViewer and CanTakeOverMap take the two bits above the usual Read to Export range, so the
    /// full set here is 0xFF.
    /// </summary>
    [Flags]
    public enum ETacticalMapRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Delete = 0x8,
        Import = 0x10,
        Export = 0x20,
        MapViewer = 0x40,
        CanTakeOverMap = 0x80,
    }

    [Flags]
    public enum ESymbolToolboxRights
    {
        None = 0,
        Read = 0x1
    }

    /// <summary>
    /// Bit 0x2 here is TakeOver, not Write as in most other enums.
    /// </summary>
    [Flags]
    public enum EMissionElsRights
    {
        None = 0,
        Read = 0x1,
        TakeOver = 0x2,
        Heatmap = 0x4,
        Delete = 0x8,
    }

    /// <summary>
    /// The lower two bits cover the area as a whole, and the higher bits split shift and timeline
    /// rights into their own read and write bits, so that, for example, Read does not include
    /// TimelineRead.
    /// </summary>
    [Flags]
    public enum ECRMRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        ShiftRead = 0x4,
        ShiftWrite = 0x8,
        TimelineRead = 0x10,
        TimelineWrite = 0x20,
        TimelinePrint = 0x40
    }

    /// <summary>
    /// Here Read is 0x20 and 0x1 is Run, so a raw value of 1 means Read for missions but Run for
    /// the simulator; a check of the lowest bit cannot stand for read access across all areas.
    /// </summary>
    [Flags]
    public enum ESimulatorRights
    {
        None = 0,
        Run = 0x1,
        Write = 0x2,
        Delete = 0x4,
        Import = 0x8,
        Export = 0x10,
        Read = 0x20,
        WriteOnlyOwnData = 0x40,
        Share = 0x80,
    }

    [Flags]
    public enum EDocumentArchiveRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Delete = 0x4,
    }

    /// <summary>
    /// Two sub-areas share one enum: resources get read and write bits, while stations get only a
    /// read bit, at 0x4.
    /// </summary>
    [Flags]
    public enum ESevereWeatherRights
    {
        None = 0,
        Resources_Read = 0x1,
        Resources_Write = 0x2,
        Stations_Read = 0x4,
    }

    [Flags]
    public enum ESiteRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
    }

    [Flags]
    public enum ELogisticsRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Dispatch = 0x4,
    }

    /// <summary>
    /// The landmark-object enums split one object into sections, each with its own property and bit
    /// set; Import is 0x8 here but 0x10 in the other enums that define it, and Delete is 0x10 in
    /// the contacts enum.
    /// </summary>
    [Flags]
    public enum ELandmarkObjectOverviewRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Import = 0x8,
    }

    [Flags]
    public enum ELandmarkObjectBasicDataRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Delete = 0x8,
        Share = 0x10,
    }

    [Flags]
    public enum ELandmarkObjectContactsRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Import = 0x8,
        Delete = 0x10,
    }

    [Flags]
    public enum ELandmarkObjectFireDepartmentRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
    }

    [Flags]
    public enum ELandmarkObjectPreventiveFpRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
    }

    [Flags]
    public enum ELandmarkObjectRescueRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,   
    }

    [Flags]
    public enum ELandmarkObjectHazardsRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
    }

    [Flags]
    public enum ELandmarkObjectDocumentsRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Print = 0x4,
        Delete = 0x8
    }

    /// <summary>
    /// Same three-bit layout as EChecklistsRights and EDocumentArchiveRights below and above: Read
    /// 0x1, Write 0x2, Delete 0x4.
    /// </summary>
    [Flags]
    public enum EOverviewFilterRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Delete = 0x4,
    }

    [Flags]
    public enum EChecklistsRights
    {
        None = 0,
        Read = 0x1,
        Write = 0x2,
        Delete = 0x4,
    }

    /// <summary>
    /// Sets nothing, so every property keeps the enum default of 0, None, and the new role has no
    /// rights.
    /// </summary>
    public RoleRights()
    {
    }

    /// <summary>
    /// Each integer is cast straight to its enum. The cast does no checks, so bits without a named
    /// member, such as 0x200 for missions, or the high bits of a negative number, are stored as
    /// they are. The argument order matches the typed overload below.
    /// </summary>
    public RoleRights(
        int missionRights,
        int messageTasksAllowedRecipients,
        int missionTemplateRights, 
        int messageTasksRights,
        int organogramRights,
        int organogramTemplateRights,
        int resourceManagementFireRights,
        int resourceManagementUsarRights,
        int resourceManagementEmsRights,
        int resourceManagementPoliceRights,
        int resourceManagementArmyRights,
        int resourceManagementOtherRights,
        int victimsRights,
        int stationCockpitRights,
        int cockpitRights,
        int tacticalMapRights,
        int resourceManagementAllRights, 
        int symbolToolboxRights, 
        int missionElsRights,
        int crmRights,
        int simulatorRights,
        int documentArchiveRights, 
        int severeWeatherRights, 
        int siteRights,
        int landmarkObjectOverviewRights,
        int landmarkObjectBasicDataRights,
        int landmarkObjectContactsRights,
        int landmarkObjectFireDepartmentRights,
        int landmarkObjectPreventiveFpRights,
        int landmarkObjectRescueRights,
        int landmarkObjectHazardsRights,
        int landmarkObjectDocumentsRights,
        int overviewFilterRights,
        int logisticsRights,
        int checklistsRights
    )
    {
        // Every statement sets a separate auto-property, so the order of these statements has no
        // effect; it follows neither the parameter list nor the declaration order exactly.
        MissionTemplateRights = (EMissionTemplateRights)missionTemplateRights;
        MessageTasksAllowedRecipientsRights = (EMessageTasksAllowedRecipients)messageTasksAllowedRecipients;
        MissionRights = (EMissionRights)missionRights;
        MessageTasksRights = (EMessageTasksRights)messageTasksRights;
        OrganogramRights = (EOrganogramRights)organogramRights;
        OrganogramTemplateRights = (EOrganogramTemplateRights)organogramTemplateRights;
        ResourceManagement_FIRE_Rights = (EResourceManagementRights)resourceManagementFireRights;
        ResourceManagement_USAR_Rights = (EResourceManagementRights)resourceManagementUsarRights;
        ResourceManagement_EMS_Rights = (EResourceManagementRights)resourceManagementEmsRights;
        ResourceManagement_POLICE_Rights = (EResourceManagementRights)resourceManagementPoliceRights;
        ResourceManagement_ARMY_Rights = (EResourceManagementRights)resourceManagementArmyRights;
        ResourceManagement_OTHER_Rights = (EResourceManagementRights)resourceManagementOtherRights;
        VictimsRights = (EVictimsRights)victimsRights;
        StationCockpitRights = (EStationCockpitRights)stationCockpitRights;
        CockpitRights = (ECockpitRights)cockpitRights;
        TacticalMapRights = (ETacticalMapRights)tacticalMapRights;
        ResourceManagement_ALL_Rights = (EResourceManagementRights)resourceManagementAllRights;
        SymbolToolboxRights = (ESymbolToolboxRights)symbolToolboxRights;
        MissionElsRights = (EMissionElsRights)missionElsRights;
        CrmRights = (ECRMRights)crmRights;
        SimulatorRights = (ESimulatorRights)simulatorRights;
        DocumentArchiveRights = (EDocumentArchiveRights)documentArchiveRights;
        SevereWeatherRights = (ESevereWeatherRights)severeWeatherRights;
        SiteRights = (ESiteRights)siteRights;
        LandmarkObjectOverviewRights = (ELandmarkObjectOverviewRights)landmarkObjectOverviewRights;
        LandmarkObjectBasicDataRights = (ELandmarkObjectBasicDataRights)landmarkObjectBasicDataRights;
        LandmarkObjectContactsRights = (ELandmarkObjectContactsRights)landmarkObjectContactsRights;
        LandmarkObjectFireDepartmentRights = (ELandmarkObjectFireDepartmentRights)landmarkObjectFireDepartmentRights;
        LandmarkObjectPreventiveFpRights = (ELandmarkObjectPreventiveFpRights)landmarkObjectPreventiveFpRights;
        LandmarkObjectRescueRights = (ELandmarkObjectRescueRights)landmarkObjectRescueRights;
        LandmarkObjectHazardsRights = (ELandmarkObjectHazardsRights)landmarkObjectHazardsRights;
        LandmarkObjectDocumentsRights = (ELandmarkObjectDocumentsRights)landmarkObjectDocumentsRights;
        OverviewFilterRights = (EOverviewFilterRights)overviewFilterRights;
        LogisticsRights = (ELogisticsRights)logisticsRights;
        ChecklistsRights = (EChecklistsRights)checklistsRights;
    }

    /// <summary>
    /// Takes the same 35 arguments in the same positions as the integer overload and stores each
    /// value unchanged, so a call can switch between the overloads without reordering.
    /// </summary>
    public RoleRights(
        EMissionRights missionRightsRights,
        EMessageTasksAllowedRecipients messageTasksAllowedRecipientsRights,
        EMissionTemplateRights missionTemplateRights,
        EMessageTasksRights messageTasksRights,
        EOrganogramRights organogramRights,
        EOrganogramTemplateRights organogramTemplateRights,
        EResourceManagementRights resourceManagementFireRights,
        EResourceManagementRights resourceManagementUsarRights,
        EResourceManagementRights resourceManagementEmsRights,
        EResourceManagementRights resourceManagementPoliceRights,
        EResourceManagementRights resourceManagementArmyRights,
        EResourceManagementRights resourceManagementOtherRights,
        EVictimsRights victimsRights,
        EStationCockpitRights stationCockpitRights,
        ECockpitRights cockpitRights,
        ETacticalMapRights tacticalMapRights,
        EResourceManagementRights resourceManagementAllRights,
        ESymbolToolboxRights symbolToolboxRights,
        EMissionElsRights missionElsRights,
        ECRMRights crmRights,
        ESimulatorRights simulatorRights,
        EDocumentArchiveRights documentArchiveRights,
        ESevereWeatherRights severeWeatherRights,
        ESiteRights siteRights,
        ELandmarkObjectOverviewRights landmarkObjectOverviewRights,
        ELandmarkObjectBasicDataRights landmarkObjectBasicDataRights,
        ELandmarkObjectContactsRights landmarkObjectContactsRights,
        ELandmarkObjectFireDepartmentRights landmarkObjectFireDepartmentRights,
        ELandmarkObjectPreventiveFpRights landmarkObjectPreventiveFpRights,
        ELandmarkObjectRescueRights landmarkObjectRescueRights,
        ELandmarkObjectHazardsRights landmarkObjectHazardsRights,
        ELandmarkObjectDocumentsRights landmarkObjectDocumentsRights,
        EOverviewFilterRights overviewFilterRights,
        ELogisticsRights logisticsRights,
        EChecklistsRights checklistsRights)
    {
        // The parameter missionRightsRights feeds MissionRights; after it, the assignments follow
        // the parameter order one to one.
        MissionRights = missionRightsRights;
        MessageTasksAllowedRecipientsRights = messageTasksAllowedRecipientsRights;
        MissionTemplateRights = missionTemplateRights;
        MessageTasksRights = messageTasksRights;
        OrganogramRights = organogramRights;
        OrganogramTemplateRights = organogramTemplateRights;
        ResourceManagement_FIRE_Rights = resourceManagementFireRights;
        ResourceManagement_USAR_Rights = resourceManagementUsarRights;
        ResourceManagement_EMS_Rights = resourceManagementEmsRights;
        ResourceManagement_POLICE_Rights = resourceManagementPoliceRights;
        ResourceManagement_ARMY_Rights = resourceManagementArmyRights;
        ResourceManagement_OTHER_Rights = resourceManagementOtherRights;
        VictimsRights = victimsRights;
        StationCockpitRights = stationCockpitRights;
        CockpitRights = cockpitRights;
        TacticalMapRights = tacticalMapRights;
        ResourceManagement_ALL_Rights = resourceManagementAllRights;
        SymbolToolboxRights = symbolToolboxRights;
        MissionElsRights = missionElsRights;
        CrmRights = crmRights;
        SimulatorRights = simulatorRights;
        DocumentArchiveRights = documentArchiveRights;
        SevereWeatherRights = severeWeatherRights;
        SiteRights = siteRights;
        LandmarkObjectOverviewRights = landmarkObjectOverviewRights;
        LandmarkObjectBasicDataRights = landmarkObjectBasicDataRights;
        LandmarkObjectContactsRights = landmarkObjectContactsRights;
        LandmarkObjectFireDepartmentRights = landmarkObjectFireDepartmentRights;
        LandmarkObjectPreventiveFpRights = landmarkObjectPreventiveFpRights;
        LandmarkObjectRescueRights = landmarkObjectRescueRights;
        LandmarkObjectHazardsRights = landmarkObjectHazardsRights;
        LandmarkObjectDocumentsRights = landmarkObjectDocumentsRights;
        OverviewFilterRights = overviewFilterRights;
        LogisticsRights = logisticsRights;
        ChecklistsRights = checklistsRights;
    }
}
