/*
 * Mirrors a RoleRights value as 167 bool properties, one per listed flag, so each right can be
 * read or set on its own. SetRoleRights fills every property by testing one enum member with
 * HasFlag on the matching RoleRights member. GetRoleRights goes the other way: it builds a fresh
 * RoleRights and sets or clears each flag from its property. The property list and both methods
 * share one order and one set of name-to-flag pairs, so a right added or renamed in one place
 * needs the same edit in all three. The properties carry no checks between them.
 */
using Common.Roles;

namespace DomainServices.Contracts.Administration.Roles;

public partial class RoleRightsContract 
{
    /// <summary>
    /// The nine Mission_ properties stand for members of RoleRights.EMissionRights held in
    /// RoleRights.MissionRights; the text after the underscore is the enum member name. Setting one
    /// of these properties changes nothing else in the object. It reaches a RoleRights value only
    /// when GetRoleRights is called, and the next SetRoleRights call overwrites it. The same holds
    /// for every property below, so reading a property after editing others never reflects a
    /// recomputation.
    /// </summary>
    public bool Mission_Read { get; set; }
    public bool Mission_Write { get; set; }
    public bool Mission_Lock { get; set; }
    public bool Mission_Print { get; set; }
    public bool Mission_Import { get; set; }
    public bool Mission_Export { get; set; }
    public bool Mission_Delete { get; set; }
    public bool Mission_Share { get; set; }
    public bool Mission_Unlock { get; set; }
    /// <summary>
    /// MissionTemplate_ flags map to RoleRights.EMissionTemplateRights members in
    /// MissionTemplateRights, a member separate from MissionRights. Mission_Write and
    /// MissionTemplate_Write are therefore independent, and setting one never changes the other.
    /// Use appears only on the template side, while Lock, Print and Unlock appear only on the
    /// mission side, so the two lists are not parallel and must not be mapped by position.
    /// </summary>
    public bool MissionTemplate_Use { get; set; }
    public bool MissionTemplate_Write { get; set; }
    public bool MissionTemplate_Delete { get; set; }
    public bool MissionTemplate_Share { get; set; }
    public bool MissionTemplate_Import { get; set; }
    public bool MissionTemplate_Export { get; set; }
    /// <summary>
    /// Eleven MessageTasks_ flags all live in RoleRights.MessageTasksRights and use
    /// RoleRights.EMessageTasksRights. In, Out, Note and Planned sit in the same enum as Read and
    /// Write, and the code treats all eleven as independent bits of one value. A role can carry
    /// MessageTasks_In without MessageTasks_Read, for example, and both methods pass that
    /// combination through unchanged.
    /// </summary>
    public bool MessageTasks_Read { get; set; }
    public bool MessageTasks_Write { get; set; }
    public bool MessageTasks_Print { get; set; }
    public bool MessageTasks_Overview { get; set; }
    public bool MessageTasks_CanChangeDiaryMode { get; set; }
    public bool MessageTasks_IncomingMailMonitoring { get; set; }
    public bool MessageTasks_In { get; set; }
    public bool MessageTasks_Out { get; set; }
    public bool MessageTasks_Note { get; set; }
    public bool MessageTasks_Planned { get; set; }
    public bool MessageTasks_CanPauseOverview { get; set; }
    /// <summary>
    /// The seven MessageTasksAllowedRecipients_ flags are read from and written to
    /// MessageTasksAllowedRecipientsRights, but their enum is
    /// RoleRights.EMessageTasksAllowedRecipients, without the Rights suffix the other enums carry.
    /// When adding a recipient kind, use that enum name exactly in both SetRoleRights and
    /// GetRoleRights rather than following the neighbouring naming pattern.
    /// </summary>
    public bool MessageTasksAllowedRecipients_Functions { get; set; }
    public bool MessageTasksAllowedRecipients_Departments { get; set; }
    public bool MessageTasksAllowedRecipients_Resources { get; set; }
    public bool MessageTasksAllowedRecipients_Organogram { get; set; }
    public bool MessageTasksAllowedRecipients_ReceiverGroups { get; set; }
    public bool MessageTasksAllowedRecipients_ExternalFunctions { get; set; }
    public bool MessageTasksAllowedRecipients_MissionReceivers { get; set; }
    /// <summary>
    /// Six Organogram_ flags map to RoleRights.EOrganogramRights in OrganogramRights. AreaOverview
    /// and Sublevels are ordinary members of the same enum as Read, Write, Print and Delete.
    /// Nothing here makes them depend on Organogram_Read: each is copied or written on its own.
    /// </summary>
    public bool Organogram_Read { get; set; }
    public bool Organogram_Write { get; set; }
    public bool Organogram_Print { get; set; }
    public bool Organogram_Delete { get; set; }
    public bool Organogram_AreaOverview { get; set; }
    public bool Organogram_Sublevels { get; set; }
    /// <summary>
    /// The three OrganogramTemplate_ flags (Use, Write, Delete) belong to
    /// RoleRights.EOrganogramTemplateRights in OrganogramTemplateRights. They are kept apart from
    /// the Organogram_ flags above, so template rights can be granted to a role without any
    /// organogram rights and the reverse.
    /// </summary>
    public bool OrganogramTemplate_Use { get; set; }
    public bool OrganogramTemplate_Write { get; set; }
    public bool OrganogramTemplate_Delete { get; set; }
    /// <summary>
    /// Resource management is split into seven domains: FIRE, USAR, EMS, POLICE, ARMY, OTHER and
    /// ALL. Each domain has its own RoleRights member named
    /// ResourceManagement_&lt;domain&gt;_Rights, yet all seven share the single enum
    /// RoleRights.EResourceManagementRights with the same six members: Read, Write, Print, Delete,
    /// ViewStream and ViewTelemetry. Because the enum type matches, a line that names the wrong
    /// domain field still compiles. Check the domain on both sides of each line in SetRoleRights
    /// and GetRoleRights.
    /// </summary>
    public bool ResourceManagement_FIRE_Read { get; set; }
    public bool ResourceManagement_FIRE_Write { get; set; }
    public bool ResourceManagement_FIRE_Print { get; set; }
    public bool ResourceManagement_FIRE_Delete { get; set; }
    public bool ResourceManagement_FIRE_ViewStream { get; set; }
    public bool ResourceManagement_FIRE_ViewTelemetry { get; set; }
    /// <summary>
    /// The six USAR flags map to ResourceManagement_USAR_Rights and are independent of the FIRE
    /// flags above, even though both domains test the same EResourceManagementRights members. For
    /// example, USAR_Read true with FIRE_Read false is kept as is in both directions.
    /// </summary>
    public bool ResourceManagement_USAR_Read { get; set; }
    public bool ResourceManagement_USAR_Write { get; set; }
    public bool ResourceManagement_USAR_Print { get; set; }
    public bool ResourceManagement_USAR_Delete { get; set; }
    public bool ResourceManagement_USAR_ViewStream { get; set; }
    public bool ResourceManagement_USAR_ViewTelemetry { get; set; }
    /// <summary>
    /// EMS flags map to ResourceManagement_EMS_Rights with the same six members and the same member
    /// order as the other domains. Keeping that order keeps the three lists easy to compare line by
    /// line.
    /// </summary>
    public bool ResourceManagement_EMS_Read { get; set; }
    public bool ResourceManagement_EMS_Write { get; set; }
    public bool ResourceManagement_EMS_Print { get; set; }
    public bool ResourceManagement_EMS_Delete { get; set; }
    public bool ResourceManagement_EMS_ViewStream { get; set; }
    public bool ResourceManagement_EMS_ViewTelemetry { get; set; }
    /// <summary>
    /// POLICE flags map to ResourceManagement_POLICE_Rights. As with every domain, ViewStream and
    /// ViewTelemetry are stored as their own bits, so viewing rights can be granted with or without
    /// Read.
    /// </summary>
    public bool ResourceManagement_POLICE_Read { get; set; }
    public bool ResourceManagement_POLICE_Write { get; set; }
    public bool ResourceManagement_POLICE_Print { get; set; }
    public bool ResourceManagement_POLICE_Delete { get; set; }
    public bool ResourceManagement_POLICE_ViewStream { get; set; }
    public bool ResourceManagement_POLICE_ViewTelemetry { get; set; }
    /// <summary>
    /// ARMY flags map to ResourceManagement_ARMY_Rights, one property per EResourceManagementRights
    /// member listed, following the same pattern as the other domains.
    /// </summary>
    public bool ResourceManagement_ARMY_Read { get; set; }
    public bool ResourceManagement_ARMY_Write { get; set; }
    public bool ResourceManagement_ARMY_Print { get; set; }
    public bool ResourceManagement_ARMY_Delete { get; set; }
    public bool ResourceManagement_ARMY_ViewStream { get; set; }
    public bool ResourceManagement_ARMY_ViewTelemetry { get; set; }
    /// <summary>
    /// OTHER flags map to ResourceManagement_OTHER_Rights. This is a domain of its own with its own
    /// member, not a fallback. No code here routes rights of an unnamed domain into it.
    /// </summary>
    public bool ResourceManagement_OTHER_Read { get; set; }
    public bool ResourceManagement_OTHER_Write { get; set; }
    public bool ResourceManagement_OTHER_Print { get; set; }
    public bool ResourceManagement_OTHER_Delete { get; set; }
    public bool ResourceManagement_OTHER_ViewStream { get; set; }
    public bool ResourceManagement_OTHER_ViewTelemetry { get; set; }
    /// <summary>
    /// ALL has its own member, ResourceManagement_ALL_Rights, and nothing in this class combines it
    /// with the per-domain flags. Setting ResourceManagement_ALL_Read to true leaves
    /// ResourceManagement_FIRE_Read and the other domains untouched, and GetRoleRights writes ALL
    /// bits only into ResourceManagement_ALL_Rights. Any meaning of ALL over the other domains
    /// would have to be applied elsewhere.
    /// </summary>
    public bool ResourceManagement_ALL_Read { get; set; }
    public bool ResourceManagement_ALL_Write { get; set; }
    public bool ResourceManagement_ALL_Print { get; set; }
    public bool ResourceManagement_ALL_Delete { get; set; }
    public bool ResourceManagement_ALL_ViewStream { get; set; }
    public bool ResourceManagement_ALL_ViewTelemetry { get; set; }
    /// <summary>
    /// Six Victims_ flags map to RoleRights.EVictimsRights in VictimsRights, including Import and
    /// Export alongside the usual Read, Write, Print and Delete.
    /// </summary>
    public bool Victims_Read { get; set; }
    public bool Victims_Write { get; set; }
    public bool Victims_Print { get; set; }
    public bool Victims_Delete { get; set; }
    public bool Victims_Import { get; set; }
    public bool Victims_Export { get; set; }
    /// <summary>
    /// StationCockpit_Read and Cockpit_Read are separate single-flag properties. Each is the only
    /// listed member of its own enum (EStationCockpitRights and ECockpitRights), stored in
    /// StationCockpitRights and CockpitRights, so a true on one never implies the other. If either
    /// enum has further members, those bits have no property here. SetRoleRights ignores them, and
    /// GetRoleRights leaves them as new RoleRights() holds them.
    /// </summary>
    public bool StationCockpit_Read { get; set; }
    public bool Cockpit_Read { get; set; }
    /// <summary>
    /// Eight TacticalMap_ flags map to RoleRights.ETacticalMapRights in TacticalMapRights.
    /// MapViewer and CanTakeOverMap are plain bits of the same value as Read and Write, with no
    /// rule linking them.
    /// </summary>
    public bool TacticalMap_Read { get; set; }
    public bool TacticalMap_Write { get; set; }
    public bool TacticalMap_Print { get; set; }
    public bool TacticalMap_Delete { get; set; }
    public bool TacticalMap_Import { get; set; }
    public bool TacticalMap_Export { get; set; }
    public bool TacticalMap_MapViewer { get; set; }
    public bool TacticalMap_CanTakeOverMap { get; set; }
    /// <summary>
    /// SymbolToolbox_Read is the single listed member of RoleRights.ESymbolToolboxRights, stored in
    /// SymbolToolboxRights and independent of the TacticalMap_ flags.
    /// </summary>
    public bool SymbolToolbox_Read { get; set; }
    /// <summary>
    /// The four MissionEls_ flags (Read, TakeOver, Heatmap, Delete) map to
    /// RoleRights.EMissionElsRights in MissionElsRights. This member is separate from
    /// MissionRights, so mission flags and these flags never affect each other.
    /// </summary>
    public bool MissionEls_Read { get; set; }
    public bool MissionEls_TakeOver { get; set; }
    public bool MissionEls_Heatmap { get; set; }
    public bool MissionEls_Delete { get; set; }
    /// <summary>
    /// The seven Crm_ flags map to CrmRights, but their enum is spelled RoleRights.ECRMRights, with
    /// different casing from the property and member names. Shift and Timeline rights are separate
    /// bits in that one value. For example, Crm_TimelinePrint can be true while Crm_TimelineRead is
    /// false.
    /// </summary>
    public bool Crm_Read { get; set; }
    public bool Crm_Write { get; set; }
    public bool Crm_ShiftRead { get; set; }
    public bool Crm_ShiftWrite { get; set; }
    public bool Crm_TimelineRead { get; set; }
    public bool Crm_TimelineWrite { get; set; }
    public bool Crm_TimelinePrint { get; set; }
    /// <summary>
    /// Eight Simulator_ flags map to RoleRights.ESimulatorRights in SimulatorRights. Read comes
    /// after Run, Write, Delete, Import and Export here and in both methods, so keep that order
    /// when comparing lines. WriteOnlyOwnData is its own bit, and no code ties it to
    /// Simulator_Write, so all four combinations of the two pass through unchanged.
    /// </summary>
    public bool Simulator_Run { get; set; }
    public bool Simulator_Write { get; set; }
    public bool Simulator_Delete { get; set; }
    public bool Simulator_Import { get; set; }
    public bool Simulator_Export { get; set; }
    public bool Simulator_Read { get; set; }
    public bool Simulator_WriteOnlyOwnData { get; set; }
    public bool Simulator_Share { get; set; }
    /// <summary>
    /// DocumentArchive_ flags (Read, Write, Delete) map to RoleRights.EDocumentArchiveRights in
    /// DocumentArchiveRights.
    /// </summary>
    public bool DocumentArchive_Read { get; set; }
    public bool DocumentArchive_Write { get; set; }
    public bool DocumentArchive_Delete { get; set; }
    /// <summary>
    /// These three properties share one member, SevereWeatherRights, whose ESevereWeatherRights
    /// members themselves contain an underscore: Resources_Read, Resources_Write and Stations_Read.
    /// The property names split differently, so SevereWeatherResources_Read maps to Resources_Read
    /// and SevereWeatherStations_Read maps to Stations_Read. The rule that the text after the
    /// underscore is the member name does not hold here.
    /// </summary>
    public bool SevereWeatherResources_Read { get; set; }
    public bool SevereWeatherResources_Write { get; set; }
    public bool SevereWeatherStations_Read { get; set; }
    /// <summary>
    /// Site_Read and Site_Write map to RoleRights.ESiteRights in SiteRights, the two listed members
    /// of that enum.
    /// </summary>
    public bool Site_Read { get; set; }
    public bool Site_Write { get; set; }
    /// <summary>
    /// Landmark object rights come in eight sections, each with its own RoleRights member and enum:
    /// Overview, BasicData, Contacts, FireDepartment, PreventiveFp, Rescue, Hazards and Documents.
    /// This first section has four flags, Read, Write, Print and Import, in
    /// LandmarkObjectOverviewRights.
    /// </summary>
    public bool LandmarkObjectOverview_Read { get; set; }
    public bool LandmarkObjectOverview_Write { get; set; }
    public bool LandmarkObjectOverview_Print { get; set; }
    public bool LandmarkObjectOverview_Import { get; set; }
    /// <summary>
    /// BasicData has five flags in LandmarkObjectBasicDataRights. It is the only landmark section
    /// with Share, so sharing rights granted here do not carry over to contacts or documents.
    /// </summary>
    public bool LandmarkObjectBasicData_Read { get; set; }
    public bool LandmarkObjectBasicData_Write { get; set; }
    public bool LandmarkObjectBasicData_Print { get; set; }
    public bool LandmarkObjectBasicData_Delete { get; set; }
    public bool LandmarkObjectBasicData_Share { get; set; }
    /// <summary>
    /// Contacts has five flags in LandmarkObjectContactsRights, including both Import and Delete.
    /// In the member order Import comes before Delete, and both methods follow that order.
    /// </summary>
    public bool LandmarkObjectContacts_Read { get; set; }
    public bool LandmarkObjectContacts_Write { get; set; }
    public bool LandmarkObjectContacts_Print { get; set; }
    public bool LandmarkObjectContacts_Import { get; set; }
    public bool LandmarkObjectContacts_Delete { get; set; }
    /// <summary>
    /// FireDepartment, PreventiveFp, Rescue and Hazards each carry exactly three flags, Read, Write
    /// and Print, in their own member and enum. None of these four sections has a Delete flag.
    /// </summary>
    public bool LandmarkObjectFireDepartment_Read { get; set; }
    public bool LandmarkObjectFireDepartment_Write { get; set; }
    public bool LandmarkObjectFireDepartment_Print { get; set; }
    /// <summary>
    /// PreventiveFp flags map to LandmarkObjectPreventiveFpRights using
    /// RoleRights.ELandmarkObjectPreventiveFpRights, following the same three-flag pattern.
    /// </summary>
    public bool LandmarkObjectPreventiveFp_Read { get; set; }
    public bool LandmarkObjectPreventiveFp_Write { get; set; }
    public bool LandmarkObjectPreventiveFp_Print { get; set; }
    /// <summary>
    /// Rescue flags map to LandmarkObjectRescueRights using RoleRights.ELandmarkObjectRescueRights.
    /// </summary>
    public bool LandmarkObjectRescue_Read { get; set; }
    public bool LandmarkObjectRescue_Write { get; set; }
    public bool LandmarkObjectRescue_Print { get; set; }
    /// <summary>
    /// Hazards flags map to LandmarkObjectHazardsRights using
    /// RoleRights.ELandmarkObjectHazardsRights.
    /// </summary>
    public bool LandmarkObjectHazards_Read { get; set; }
    public bool LandmarkObjectHazards_Write { get; set; }
    public bool LandmarkObjectHazards_Print { get; set; }
    /// <summary>
    /// Documents has four flags in LandmarkObjectDocumentsRights, adding Delete to Read, Write and
    /// Print. It is separate from the DocumentArchive_ flags above, so each can be granted without
    /// the other.
    /// </summary>
    public bool LandmarkObjectDocuments_Read { get; set; }
    public bool LandmarkObjectDocuments_Write { get; set; }
    public bool LandmarkObjectDocuments_Print { get; set; }
    public bool LandmarkObjectDocuments_Delete { get; set; }
    /// <summary>
    /// OverviewFilter_ flags (Read, Write, Delete) map to RoleRights.EOverviewFilterRights in
    /// OverviewFilterRights.
    /// </summary>
    public bool OverviewFilter_Read { get; set; }
    public bool OverviewFilter_Write { get; set; }
    public bool OverviewFilter_Delete { get; set; }
    /// <summary>
    /// Logistics_ flags map to RoleRights.ELogisticsRights in LogisticsRights. Dispatch is a bit of
    /// its own, independent of Write.
    /// </summary>
    public bool Logistics_Read { get; set; }
    public bool Logistics_Write { get; set; }
    public bool Logistics_Dispatch { get; set; }
    /// <summary>
    /// Checklists_ flags end the list. A right appended after them must also be appended at the end
    /// of SetRoleRights and GetRoleRights to keep the three lists in step.
    /// </summary>
    public bool Checklists_Read { get; set; }
    public bool Checklists_Write { get; set; }
    public bool Checklists_Delete { get; set; }

    /// <summary>
    /// Overwrites all 167 properties from roleRights, so the contract then describes exactly that
    /// value. Nothing from an earlier call or from earlier property edits survives. Bits in a
    /// RoleRights member that match none of the listed enum members are not stored anywhere here,
    /// so a later GetRoleRights cannot reproduce them. The constructor that takes a RoleRights
    /// calls this method, and it may be called again at any time to reload.
    /// </summary>
    public void SetRoleRights(RoleRights roleRights)
    {
        // Enum.HasFlag(x) is true when every bit of x is also set in the value, that is, when
        // (value & x) == x. Take illustrative values MissionRights = 5 and Read = 1: 5 & 1 = 1, so
        // Mission_Read becomes true. With Write = 2, 5 & 2 = 0, so Mission_Write becomes false. If
        // a member spans several bits, the property is true only when all of them are set. A
        // member equal to zero makes HasFlag return true for any value.
        Mission_Read = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Read);
        Mission_Write = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Write);
        Mission_Lock = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Lock);
        Mission_Print = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Print);
        Mission_Import = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Import);
        Mission_Export = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Export);
        Mission_Delete = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Delete);
        Mission_Share = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Share);
        Mission_Unlock = roleRights.MissionRights.HasFlag(RoleRights.EMissionRights.Unlock);
        // Every assignment reads only roleRights and never another property, so the order of these
        // lines does not change the result. Reordering them here is harmless, but keeping them
        // aligned with the property list and GetRoleRights makes a missing line easy to spot.
        MissionTemplate_Use = roleRights.MissionTemplateRights.HasFlag(RoleRights.EMissionTemplateRights.Use);
        MissionTemplate_Write = roleRights.MissionTemplateRights.HasFlag(RoleRights.EMissionTemplateRights.Write);
        MissionTemplate_Delete = roleRights.MissionTemplateRights.HasFlag(RoleRights.EMissionTemplateRights.Delete);
        MissionTemplate_Share = roleRights.MissionTemplateRights.HasFlag(RoleRights.EMissionTemplateRights.Share);
        MissionTemplate_Import = roleRights.MissionTemplateRights.HasFlag(RoleRights.EMissionTemplateRights.Import);
        MissionTemplate_Export = roleRights.MissionTemplateRights.HasFlag(RoleRights.EMissionTemplateRights.Export);
        // The MessageTasks block reads one member, MessageTasksRights, eleven times. Each HasFlag
        // test isolates one member's bits, so flags set in the source that are not among these
        // eleven are dropped.
        MessageTasks_Read = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.Read);
        MessageTasks_Write = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.Write);
        MessageTasks_Print = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.Print);
        MessageTasks_Overview = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.Overview);
        MessageTasks_CanChangeDiaryMode = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.CanChangeDiaryMode);
        MessageTasks_IncomingMailMonitoring = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.IncomingMailMonitoring);
        MessageTasks_In = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.In);
        MessageTasks_Out = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.Out);
        MessageTasks_Note = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.Note);
        MessageTasks_Planned = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.Planned);
        MessageTasks_CanPauseOverview = roleRights.MessageTasksRights.HasFlag(RoleRights.EMessageTasksRights.CanPauseOverview);
        // These lines read MessageTasksAllowedRecipientsRights but test members of
        // EMessageTasksAllowedRecipients. This is the one group whose enum name does not end in
        // Rights, and GetRoleRights uses the same name.
        MessageTasksAllowedRecipients_Functions = roleRights.MessageTasksAllowedRecipientsRights.HasFlag(RoleRights.EMessageTasksAllowedRecipients.Functions);
        MessageTasksAllowedRecipients_Departments = roleRights.MessageTasksAllowedRecipientsRights.HasFlag(RoleRights.EMessageTasksAllowedRecipients.Departments);
        MessageTasksAllowedRecipients_Resources = roleRights.MessageTasksAllowedRecipientsRights.HasFlag(RoleRights.EMessageTasksAllowedRecipients.Resources);
        MessageTasksAllowedRecipients_Organogram = roleRights.MessageTasksAllowedRecipientsRights.HasFlag(RoleRights.EMessageTasksAllowedRecipients.Organogram);
        MessageTasksAllowedRecipients_ReceiverGroups = roleRights.MessageTasksAllowedRecipientsRights.HasFlag(RoleRights.EMessageTasksAllowedRecipients.ReceiverGroups);
        MessageTasksAllowedRecipients_ExternalFunctions = roleRights.MessageTasksAllowedRecipientsRights.HasFlag(RoleRights.EMessageTasksAllowedRecipients.ExternalFunctions);
        MessageTasksAllowedRecipients_MissionReceivers = roleRights.MessageTasksAllowedRecipientsRights.HasFlag(RoleRights.EMessageTasksAllowedRecipients.MissionReceivers);
        // Organogram and OrganogramTemplate read two different members, so a template right is
        // never inferred from an organogram right or the reverse.
        Organogram_Read = roleRights.OrganogramRights.HasFlag(RoleRights.EOrganogramRights.Read);
        Organogram_Write = roleRights.OrganogramRights.HasFlag(RoleRights.EOrganogramRights.Write);
        Organogram_Print = roleRights.OrganogramRights.HasFlag(RoleRights.EOrganogramRights.Print);
        Organogram_Delete = roleRights.OrganogramRights.HasFlag(RoleRights.EOrganogramRights.Delete);
        Organogram_AreaOverview = roleRights.OrganogramRights.HasFlag(RoleRights.EOrganogramRights.AreaOverview);
        Organogram_Sublevels = roleRights.OrganogramRights.HasFlag(RoleRights.EOrganogramRights.Sublevels);
        OrganogramTemplate_Use = roleRights.OrganogramTemplateRights.HasFlag(RoleRights.EOrganogramTemplateRights.Use);
        OrganogramTemplate_Write = roleRights.OrganogramTemplateRights.HasFlag(RoleRights.EOrganogramTemplateRights.Write);
        OrganogramTemplate_Delete = roleRights.OrganogramTemplateRights.HasFlag(RoleRights.EOrganogramTemplateRights.Delete);
        // The 42 resource-management lines test the same six EResourceManagementRights members
        // against seven different fields. Only the field name changes from block to block, so
        // check that the domain in the property name matches the domain in the field on each line.
        ResourceManagement_FIRE_Read = roleRights.ResourceManagement_FIRE_Rights.HasFlag(RoleRights.EResourceManagementRights.Read);
        ResourceManagement_FIRE_Write = roleRights.ResourceManagement_FIRE_Rights.HasFlag(RoleRights.EResourceManagementRights.Write);
        ResourceManagement_FIRE_Print = roleRights.ResourceManagement_FIRE_Rights.HasFlag(RoleRights.EResourceManagementRights.Print);
        ResourceManagement_FIRE_Delete = roleRights.ResourceManagement_FIRE_Rights.HasFlag(RoleRights.EResourceManagementRights.Delete);
        ResourceManagement_FIRE_ViewStream = roleRights.ResourceManagement_FIRE_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewStream);
        ResourceManagement_FIRE_ViewTelemetry = roleRights.ResourceManagement_FIRE_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewTelemetry);
        ResourceManagement_USAR_Read = roleRights.ResourceManagement_USAR_Rights.HasFlag(RoleRights.EResourceManagementRights.Read);
        ResourceManagement_USAR_Write = roleRights.ResourceManagement_USAR_Rights.HasFlag(RoleRights.EResourceManagementRights.Write);
        ResourceManagement_USAR_Print = roleRights.ResourceManagement_USAR_Rights.HasFlag(RoleRights.EResourceManagementRights.Print);
        ResourceManagement_USAR_Delete = roleRights.ResourceManagement_USAR_Rights.HasFlag(RoleRights.EResourceManagementRights.Delete);
        ResourceManagement_USAR_ViewStream = roleRights.ResourceManagement_USAR_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewStream);
        ResourceManagement_USAR_ViewTelemetry = roleRights.ResourceManagement_USAR_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewTelemetry);
        ResourceManagement_EMS_Read = roleRights.ResourceManagement_EMS_Rights.HasFlag(RoleRights.EResourceManagementRights.Read);
        ResourceManagement_EMS_Write = roleRights.ResourceManagement_EMS_Rights.HasFlag(RoleRights.EResourceManagementRights.Write);
        ResourceManagement_EMS_Print = roleRights.ResourceManagement_EMS_Rights.HasFlag(RoleRights.EResourceManagementRights.Print);
        ResourceManagement_EMS_Delete = roleRights.ResourceManagement_EMS_Rights.HasFlag(RoleRights.EResourceManagementRights.Delete);
        ResourceManagement_EMS_ViewStream = roleRights.ResourceManagement_EMS_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewStream);
        ResourceManagement_EMS_ViewTelemetry = roleRights.ResourceManagement_EMS_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewTelemetry);
        ResourceManagement_POLICE_Read = roleRights.ResourceManagement_POLICE_Rights.HasFlag(RoleRights.EResourceManagementRights.Read);
        ResourceManagement_POLICE_Write = roleRights.ResourceManagement_POLICE_Rights.HasFlag(RoleRights.EResourceManagementRights.Write);
        ResourceManagement_POLICE_Print = roleRights.ResourceManagement_POLICE_Rights.HasFlag(RoleRights.EResourceManagementRights.Print);
        ResourceManagement_POLICE_Delete = roleRights.ResourceManagement_POLICE_Rights.HasFlag(RoleRights.EResourceManagementRights.Delete);
        ResourceManagement_POLICE_ViewStream = roleRights.ResourceManagement_POLICE_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewStream);
        ResourceManagement_POLICE_ViewTelemetry = roleRights.ResourceManagement_POLICE_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewTelemetry);
        ResourceManagement_ARMY_Read = roleRights.ResourceManagement_ARMY_Rights.HasFlag(RoleRights.EResourceManagementRights.Read);
        ResourceManagement_ARMY_Write = roleRights.ResourceManagement_ARMY_Rights.HasFlag(RoleRights.EResourceManagementRights.Write);
        ResourceManagement_ARMY_Print = roleRights.ResourceManagement_ARMY_Rights.HasFlag(RoleRights.EResourceManagementRights.Print);
        ResourceManagement_ARMY_Delete = roleRights.ResourceManagement_ARMY_Rights.HasFlag(RoleRights.EResourceManagementRights.Delete);
        ResourceManagement_ARMY_ViewStream = roleRights.ResourceManagement_ARMY_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewStream);
        ResourceManagement_ARMY_ViewTelemetry = roleRights.ResourceManagement_ARMY_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewTelemetry);
        ResourceManagement_OTHER_Read = roleRights.ResourceManagement_OTHER_Rights.HasFlag(RoleRights.EResourceManagementRights.Read);
        ResourceManagement_OTHER_Write = roleRights.ResourceManagement_OTHER_Rights.HasFlag(RoleRights.EResourceManagementRights.Write);
        ResourceManagement_OTHER_Print = roleRights.ResourceManagement_OTHER_Rights.HasFlag(RoleRights.EResourceManagementRights.Print);
        ResourceManagement_OTHER_Delete = roleRights.ResourceManagement_OTHER_Rights.HasFlag(RoleRights.EResourceManagementRights.Delete);
        ResourceManagement_OTHER_ViewStream = roleRights.ResourceManagement_OTHER_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewStream);
        ResourceManagement_OTHER_ViewTelemetry = roleRights.ResourceManagement_OTHER_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewTelemetry);
        // The ALL block reads only ResourceManagement_ALL_Rights. A role whose ALL field holds
        // Read but whose FIRE field does not ends up with ResourceManagement_ALL_Read true and
        // ResourceManagement_FIRE_Read false.
        ResourceManagement_ALL_Read = roleRights.ResourceManagement_ALL_Rights.HasFlag(RoleRights.EResourceManagementRights.Read);
        ResourceManagement_ALL_Write = roleRights.ResourceManagement_ALL_Rights.HasFlag(RoleRights.EResourceManagementRights.Write);
        ResourceManagement_ALL_Print = roleRights.ResourceManagement_ALL_Rights.HasFlag(RoleRights.EResourceManagementRights.Print);
        ResourceManagement_ALL_Delete = roleRights.ResourceManagement_ALL_Rights.HasFlag(RoleRights.EResourceManagementRights.Delete);
        ResourceManagement_ALL_ViewStream = roleRights.ResourceManagement_ALL_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewStream);
        ResourceManagement_ALL_ViewTelemetry = roleRights.ResourceManagement_ALL_Rights.HasFlag(RoleRights.EResourceManagementRights.ViewTelemetry);
        Victims_Read = roleRights.VictimsRights.HasFlag(RoleRights.EVictimsRights.Read);
        Victims_Write = roleRights.VictimsRights.HasFlag(RoleRights.EVictimsRights.Write);
        Victims_Print = roleRights.VictimsRights.HasFlag(RoleRights.EVictimsRights.Print);
        Victims_Delete = roleRights.VictimsRights.HasFlag(RoleRights.EVictimsRights.Delete);
        Victims_Import = roleRights.VictimsRights.HasFlag(RoleRights.EVictimsRights.Import);
        Victims_Export = roleRights.VictimsRights.HasFlag(RoleRights.EVictimsRights.Export);
        // StationCockpit and Cockpit come from two separate fields, each tested against its own
        // single listed member.
        StationCockpit_Read = roleRights.StationCockpitRights.HasFlag(RoleRights.EStationCockpitRights.Read);
        Cockpit_Read = roleRights.CockpitRights.HasFlag(RoleRights.ECockpitRights.Read);
        TacticalMap_Read = roleRights.TacticalMapRights.HasFlag(RoleRights.ETacticalMapRights.Read);
        TacticalMap_Write = roleRights.TacticalMapRights.HasFlag(RoleRights.ETacticalMapRights.Write);
        TacticalMap_Print = roleRights.TacticalMapRights.HasFlag(RoleRights.ETacticalMapRights.Print);
        TacticalMap_Delete = roleRights.TacticalMapRights.HasFlag(RoleRights.ETacticalMapRights.Delete);
        TacticalMap_Import = roleRights.TacticalMapRights.HasFlag(RoleRights.ETacticalMapRights.Import);
        TacticalMap_Export = roleRights.TacticalMapRights.HasFlag(RoleRights.ETacticalMapRights.Export);
        TacticalMap_MapViewer = roleRights.TacticalMapRights.HasFlag(RoleRights.ETacticalMapRights.MapViewer);
        TacticalMap_CanTakeOverMap = roleRights.TacticalMapRights.HasFlag(RoleRights.ETacticalMapRights.CanTakeOverMap);
        SymbolToolbox_Read = roleRights.SymbolToolboxRights.HasFlag(RoleRights.ESymbolToolboxRights.Read);
        MissionEls_Read = roleRights.MissionElsRights.HasFlag(RoleRights.EMissionElsRights.Read);
        MissionEls_TakeOver = roleRights.MissionElsRights.HasFlag(RoleRights.EMissionElsRights.TakeOver);
        MissionEls_Heatmap = roleRights.MissionElsRights.HasFlag(RoleRights.EMissionElsRights.Heatmap);
        MissionEls_Delete = roleRights.MissionElsRights.HasFlag(RoleRights.EMissionElsRights.Delete);
        // The CRM lines test ECRMRights members against CrmRights. Shift and Timeline members are
        // read as separate bits of that one value.
        Crm_Read = roleRights.CrmRights.HasFlag(RoleRights.ECRMRights.Read);
        Crm_Write = roleRights.CrmRights.HasFlag(RoleRights.ECRMRights.Write);
        Crm_ShiftRead = roleRights.CrmRights.HasFlag(RoleRights.ECRMRights.ShiftRead);
        Crm_ShiftWrite = roleRights.CrmRights.HasFlag(RoleRights.ECRMRights.ShiftWrite);
        Crm_TimelineRead = roleRights.CrmRights.HasFlag(RoleRights.ECRMRights.TimelineRead);
        Crm_TimelineWrite = roleRights.CrmRights.HasFlag(RoleRights.ECRMRights.TimelineWrite);
        Crm_TimelinePrint = roleRights.CrmRights.HasFlag(RoleRights.ECRMRights.TimelinePrint);
        // Simulator lines follow the property order, with Read after Export. WriteOnlyOwnData is
        // tested on its own, so it is copied whatever Write holds.
        Simulator_Run = roleRights.SimulatorRights.HasFlag(RoleRights.ESimulatorRights.Run);
        Simulator_Write = roleRights.SimulatorRights.HasFlag(RoleRights.ESimulatorRights.Write);
        Simulator_Delete = roleRights.SimulatorRights.HasFlag(RoleRights.ESimulatorRights.Delete);
        Simulator_Import = roleRights.SimulatorRights.HasFlag(RoleRights.ESimulatorRights.Import);
        Simulator_Export = roleRights.SimulatorRights.HasFlag(RoleRights.ESimulatorRights.Export);
        Simulator_Read = roleRights.SimulatorRights.HasFlag(RoleRights.ESimulatorRights.Read);
        Simulator_WriteOnlyOwnData = roleRights.SimulatorRights.HasFlag(RoleRights.ESimulatorRights.WriteOnlyOwnData);
        Simulator_Share = roleRights.SimulatorRights.HasFlag(RoleRights.ESimulatorRights.Share);
        DocumentArchive_Read = roleRights.DocumentArchiveRights.HasFlag(RoleRights.EDocumentArchiveRights.Read);
        DocumentArchive_Write = roleRights.DocumentArchiveRights.HasFlag(RoleRights.EDocumentArchiveRights.Write);
        DocumentArchive_Delete = roleRights.DocumentArchiveRights.HasFlag(RoleRights.EDocumentArchiveRights.Delete);
        // SevereWeather maps enum members that contain an underscore to properties named
        // differently. For example, Stations_Read feeds SevereWeatherStations_Read, not a
        // Stations_ property.
        SevereWeatherResources_Read = roleRights.SevereWeatherRights.HasFlag(RoleRights.ESevereWeatherRights.Resources_Read);
        SevereWeatherResources_Write = roleRights.SevereWeatherRights.HasFlag(RoleRights.ESevereWeatherRights.Resources_Write);
        SevereWeatherStations_Read = roleRights.SevereWeatherRights.HasFlag(RoleRights.ESevereWeatherRights.Stations_Read);
        Site_Read = roleRights.SiteRights.HasFlag(RoleRights.ESiteRights.Read);
        Site_Write = roleRights.SiteRights.HasFlag(RoleRights.ESiteRights.Write);
        // The landmark lines read eight separate fields, one per section, each tested against its
        // own enum. Sections differ in which flags they list, for example Share only on BasicData
        // and Import on Overview and Contacts.
        LandmarkObjectOverview_Read = roleRights.LandmarkObjectOverviewRights.HasFlag(RoleRights.ELandmarkObjectOverviewRights.Read);
        LandmarkObjectOverview_Write = roleRights.LandmarkObjectOverviewRights.HasFlag(RoleRights.ELandmarkObjectOverviewRights.Write);
        LandmarkObjectOverview_Print = roleRights.LandmarkObjectOverviewRights.HasFlag(RoleRights.ELandmarkObjectOverviewRights.Print);
        LandmarkObjectOverview_Import = roleRights.LandmarkObjectOverviewRights.HasFlag(RoleRights.ELandmarkObjectOverviewRights.Import);
        LandmarkObjectBasicData_Read = roleRights.LandmarkObjectBasicDataRights.HasFlag(RoleRights.ELandmarkObjectBasicDataRights.Read);
        LandmarkObjectBasicData_Write = roleRights.LandmarkObjectBasicDataRights.HasFlag(RoleRights.ELandmarkObjectBasicDataRights.Write);
        LandmarkObjectBasicData_Print = roleRights.LandmarkObjectBasicDataRights.HasFlag(RoleRights.ELandmarkObjectBasicDataRights.Print);
        LandmarkObjectBasicData_Delete = roleRights.LandmarkObjectBasicDataRights.HasFlag(RoleRights.ELandmarkObjectBasicDataRights.Delete);
        LandmarkObjectBasicData_Share = roleRights.LandmarkObjectBasicDataRights.HasFlag(RoleRights.ELandmarkObjectBasicDataRights.Share);
        LandmarkObjectContacts_Read = roleRights.LandmarkObjectContactsRights.HasFlag(RoleRights.ELandmarkObjectContactsRights.Read);
        LandmarkObjectContacts_Write = roleRights.LandmarkObjectContactsRights.HasFlag(RoleRights.ELandmarkObjectContactsRights.Write);
        LandmarkObjectContacts_Print = roleRights.LandmarkObjectContactsRights.HasFlag(RoleRights.ELandmarkObjectContactsRights.Print);
        LandmarkObjectContacts_Import = roleRights.LandmarkObjectContactsRights.HasFlag(RoleRights.ELandmarkObjectContactsRights.Import);
        LandmarkObjectContacts_Delete = roleRights.LandmarkObjectContactsRights.HasFlag(RoleRights.ELandmarkObjectContactsRights.Delete);
        LandmarkObjectFireDepartment_Read = roleRights.LandmarkObjectFireDepartmentRights.HasFlag(RoleRights.ELandmarkObjectFireDepartmentRights.Read);
        LandmarkObjectFireDepartment_Write = roleRights.LandmarkObjectFireDepartmentRights.HasFlag(RoleRights.ELandmarkObjectFireDepartmentRights.Write);
        LandmarkObjectFireDepartment_Print = roleRights.LandmarkObjectFireDepartmentRights.HasFlag(RoleRights.ELandmarkObjectFireDepartmentRights.Print);
        LandmarkObjectPreventiveFp_Read = roleRights.LandmarkObjectPreventiveFpRights.HasFlag(RoleRights.ELandmarkObjectPreventiveFpRights.Read);
        LandmarkObjectPreventiveFp_Write = roleRights.LandmarkObjectPreventiveFpRights.HasFlag(RoleRights.ELandmarkObjectPreventiveFpRights.Write);
        LandmarkObjectPreventiveFp_Print = roleRights.LandmarkObjectPreventiveFpRights.HasFlag(RoleRights.ELandmarkObjectPreventiveFpRights.Print);
        LandmarkObjectRescue_Read = roleRights.LandmarkObjectRescueRights.HasFlag(RoleRights.ELandmarkObjectRescueRights.Read);
        LandmarkObjectRescue_Write = roleRights.LandmarkObjectRescueRights.HasFlag(RoleRights.ELandmarkObjectRescueRights.Write);
        LandmarkObjectRescue_Print = roleRights.LandmarkObjectRescueRights.HasFlag(RoleRights.ELandmarkObjectRescueRights.Print);
        LandmarkObjectHazards_Read = roleRights.LandmarkObjectHazardsRights.HasFlag(RoleRights.ELandmarkObjectHazardsRights.Read);
        LandmarkObjectHazards_Write = roleRights.LandmarkObjectHazardsRights.HasFlag(RoleRights.ELandmarkObjectHazardsRights.Write);
        LandmarkObjectHazards_Print = roleRights.LandmarkObjectHazardsRights.HasFlag(RoleRights.ELandmarkObjectHazardsRights.Print);
        LandmarkObjectDocuments_Read = roleRights.LandmarkObjectDocumentsRights.HasFlag(RoleRights.ELandmarkObjectDocumentsRights.Read);
        LandmarkObjectDocuments_Write = roleRights.LandmarkObjectDocumentsRights.HasFlag(RoleRights.ELandmarkObjectDocumentsRights.Write);
        LandmarkObjectDocuments_Print = roleRights.LandmarkObjectDocumentsRights.HasFlag(RoleRights.ELandmarkObjectDocumentsRights.Print);
        LandmarkObjectDocuments_Delete = roleRights.LandmarkObjectDocumentsRights.HasFlag(RoleRights.ELandmarkObjectDocumentsRights.Delete);
        // OverviewFilter, Logistics and Checklists follow the same one-field-per-group pattern as
        // the earlier groups.
        OverviewFilter_Read = roleRights.OverviewFilterRights.HasFlag(RoleRights.EOverviewFilterRights.Read);
        OverviewFilter_Write = roleRights.OverviewFilterRights.HasFlag(RoleRights.EOverviewFilterRights.Write);
        OverviewFilter_Delete = roleRights.OverviewFilterRights.HasFlag(RoleRights.EOverviewFilterRights.Delete);
        Logistics_Read = roleRights.LogisticsRights.HasFlag(RoleRights.ELogisticsRights.Read);
        Logistics_Write = roleRights.LogisticsRights.HasFlag(RoleRights.ELogisticsRights.Write);
        Logistics_Dispatch = roleRights.LogisticsRights.HasFlag(RoleRights.ELogisticsRights.Dispatch);
        Checklists_Read = roleRights.ChecklistsRights.HasFlag(RoleRights.EChecklistsRights.Read);
        Checklists_Write = roleRights.ChecklistsRights.HasFlag(RoleRights.EChecklistsRights.Write);
        Checklists_Delete = roleRights.ChecklistsRights.HasFlag(RoleRights.EChecklistsRights.Delete);
    }

    /// <summary>
    /// Builds a new RoleRights from the current properties instead of changing a value passed in,
    /// so the caller owns the result and later property edits do not reach it. The 35 rights
    /// members touched here are rebuilt bit by bit. Any other state of RoleRights, and any bits of
    /// those members not listed below, keep whatever the parameterless RoleRights constructor gives
    /// them rather than what an earlier SetRoleRights call saw.
    /// </summary>
    public global::Common.Roles.RoleRights GetRoleRights()
    {
        // Each listed bit is forced on or off below, so this starting value matters only for bits
        // that no line touches.
        var roleRights = new RoleRights();

        // Each property becomes a pair of statements: |= turns the flag's bits on when the
        // property is true, and &= ~ turns them off when it is false. Say MissionRights starts at
        // 0, Read = 1 and Write = 2. With Mission_Read true and Mission_Write false, the value
        // goes 0 | 1 = 1, then 1 & ~2 = 1.
        if (Mission_Read) roleRights.MissionRights |= RoleRights.EMissionRights.Read;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Read;
        // Pairs run top to bottom on the same field, so if two members of one enum share bits, the
        // later pair wins for those bits. For example, a true Read followed by a false Write whose
        // value includes Read's bit would leave Read cleared. With single-bit members the order
        // has no effect.
        if (Mission_Write) roleRights.MissionRights |= RoleRights.EMissionRights.Write;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Write;
        if (Mission_Lock) roleRights.MissionRights |= RoleRights.EMissionRights.Lock;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Lock;
        if (Mission_Print) roleRights.MissionRights |= RoleRights.EMissionRights.Print;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Print;
        if (Mission_Import) roleRights.MissionRights |= RoleRights.EMissionRights.Import;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Import;
        if (Mission_Export) roleRights.MissionRights |= RoleRights.EMissionRights.Export;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Export;
        if (Mission_Delete) roleRights.MissionRights |= RoleRights.EMissionRights.Delete;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Delete;
        if (Mission_Share) roleRights.MissionRights |= RoleRights.EMissionRights.Share;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Share;
        if (Mission_Unlock) roleRights.MissionRights |= RoleRights.EMissionRights.Unlock;
        else roleRights.MissionRights &= ~RoleRights.EMissionRights.Unlock;
        // MissionTemplate pairs write into MissionTemplateRights, so nothing done to MissionRights
        // above carries over.
        if (MissionTemplate_Use) roleRights.MissionTemplateRights |= RoleRights.EMissionTemplateRights.Use;
        else roleRights.MissionTemplateRights &= ~RoleRights.EMissionTemplateRights.Use;
        if (MissionTemplate_Write) roleRights.MissionTemplateRights |= RoleRights.EMissionTemplateRights.Write;
        else roleRights.MissionTemplateRights &= ~RoleRights.EMissionTemplateRights.Write;
        if (MissionTemplate_Delete) roleRights.MissionTemplateRights |= RoleRights.EMissionTemplateRights.Delete;
        else roleRights.MissionTemplateRights &= ~RoleRights.EMissionTemplateRights.Delete;
        if (MissionTemplate_Share) roleRights.MissionTemplateRights |= RoleRights.EMissionTemplateRights.Share;
        else roleRights.MissionTemplateRights &= ~RoleRights.EMissionTemplateRights.Share;
        if (MissionTemplate_Import) roleRights.MissionTemplateRights |= RoleRights.EMissionTemplateRights.Import;
        else roleRights.MissionTemplateRights &= ~RoleRights.EMissionTemplateRights.Import;
        if (MissionTemplate_Export) roleRights.MissionTemplateRights |= RoleRights.EMissionTemplateRights.Export;
        else roleRights.MissionTemplateRights &= ~RoleRights.EMissionTemplateRights.Export;
        // Eleven pairs rebuild MessageTasksRights. A true MessageTasks_In with a false
        // MessageTasks_Read produces a value with In's bits set and Read's cleared, with no rule
        // adding Read.
        if (MessageTasks_Read) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.Read;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.Read;
        if (MessageTasks_Write) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.Write;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.Write;
        if (MessageTasks_Print) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.Print;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.Print;
        if (MessageTasks_Overview) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.Overview;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.Overview;
        if (MessageTasks_CanChangeDiaryMode) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.CanChangeDiaryMode;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.CanChangeDiaryMode;
        if (MessageTasks_IncomingMailMonitoring) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.IncomingMailMonitoring;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.IncomingMailMonitoring;
        if (MessageTasks_In) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.In;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.In;
        if (MessageTasks_Out) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.Out;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.Out;
        if (MessageTasks_Note) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.Note;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.Note;
        if (MessageTasks_Planned) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.Planned;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.Planned;
        if (MessageTasks_CanPauseOverview) roleRights.MessageTasksRights |= RoleRights.EMessageTasksRights.CanPauseOverview;
        else roleRights.MessageTasksRights &= ~RoleRights.EMessageTasksRights.CanPauseOverview;
        // These pairs write MessageTasksAllowedRecipientsRights using
        // EMessageTasksAllowedRecipients, matching the enum name used in SetRoleRights. A new
        // recipient kind needs its pair here, or its property is silently ignored on the way out.
        if (MessageTasksAllowedRecipients_Functions) roleRights.MessageTasksAllowedRecipientsRights |= RoleRights.EMessageTasksAllowedRecipients.Functions;
        else roleRights.MessageTasksAllowedRecipientsRights &= ~RoleRights.EMessageTasksAllowedRecipients.Functions;
        if (MessageTasksAllowedRecipients_Departments) roleRights.MessageTasksAllowedRecipientsRights |= RoleRights.EMessageTasksAllowedRecipients.Departments;
        else roleRights.MessageTasksAllowedRecipientsRights &= ~RoleRights.EMessageTasksAllowedRecipients.Departments;
        if (MessageTasksAllowedRecipients_Resources) roleRights.MessageTasksAllowedRecipientsRights |= RoleRights.EMessageTasksAllowedRecipients.Resources;
        else roleRights.MessageTasksAllowedRecipientsRights &= ~RoleRights.EMessageTasksAllowedRecipients.Resources;
        if (MessageTasksAllowedRecipients_Organogram) roleRights.MessageTasksAllowedRecipientsRights |= RoleRights.EMessageTasksAllowedRecipients.Organogram;
        else roleRights.MessageTasksAllowedRecipientsRights &= ~RoleRights.EMessageTasksAllowedRecipients.Organogram;
        if (MessageTasksAllowedRecipients_ReceiverGroups) roleRights.MessageTasksAllowedRecipientsRights |= RoleRights.EMessageTasksAllowedRecipients.ReceiverGroups;
        else roleRights.MessageTasksAllowedRecipientsRights &= ~RoleRights.EMessageTasksAllowedRecipients.ReceiverGroups;
        if (MessageTasksAllowedRecipients_ExternalFunctions) roleRights.MessageTasksAllowedRecipientsRights |= RoleRights.EMessageTasksAllowedRecipients.ExternalFunctions;
        else roleRights.MessageTasksAllowedRecipientsRights &= ~RoleRights.EMessageTasksAllowedRecipients.ExternalFunctions;
        if (MessageTasksAllowedRecipients_MissionReceivers) roleRights.MessageTasksAllowedRecipientsRights |= RoleRights.EMessageTasksAllowedRecipients.MissionReceivers;
        else roleRights.MessageTasksAllowedRecipientsRights &= ~RoleRights.EMessageTasksAllowedRecipients.MissionReceivers;
        // Organogram and OrganogramTemplate pairs write two different fields, each from its own
        // properties only.
        if (Organogram_Read) roleRights.OrganogramRights |= RoleRights.EOrganogramRights.Read;
        else roleRights.OrganogramRights &= ~RoleRights.EOrganogramRights.Read;
        if (Organogram_Write) roleRights.OrganogramRights |= RoleRights.EOrganogramRights.Write;
        else roleRights.OrganogramRights &= ~RoleRights.EOrganogramRights.Write;
        if (Organogram_Print) roleRights.OrganogramRights |= RoleRights.EOrganogramRights.Print;
        else roleRights.OrganogramRights &= ~RoleRights.EOrganogramRights.Print;
        if (Organogram_Delete) roleRights.OrganogramRights |= RoleRights.EOrganogramRights.Delete;
        else roleRights.OrganogramRights &= ~RoleRights.EOrganogramRights.Delete;
        if (Organogram_AreaOverview) roleRights.OrganogramRights |= RoleRights.EOrganogramRights.AreaOverview;
        else roleRights.OrganogramRights &= ~RoleRights.EOrganogramRights.AreaOverview;
        if (Organogram_Sublevels) roleRights.OrganogramRights |= RoleRights.EOrganogramRights.Sublevels;
        else roleRights.OrganogramRights &= ~RoleRights.EOrganogramRights.Sublevels;
        if (OrganogramTemplate_Use) roleRights.OrganogramTemplateRights |= RoleRights.EOrganogramTemplateRights.Use;
        else roleRights.OrganogramTemplateRights &= ~RoleRights.EOrganogramTemplateRights.Use;
        if (OrganogramTemplate_Write) roleRights.OrganogramTemplateRights |= RoleRights.EOrganogramTemplateRights.Write;
        else roleRights.OrganogramTemplateRights &= ~RoleRights.EOrganogramTemplateRights.Write;
        if (OrganogramTemplate_Delete) roleRights.OrganogramTemplateRights |= RoleRights.EOrganogramTemplateRights.Delete;
        else roleRights.OrganogramTemplateRights &= ~RoleRights.EOrganogramTemplateRights.Delete;
        // Forty-two pairs rebuild the seven resource-management fields, six per domain. Each block
        // writes only the field named by its domain, so ResourceManagement_FIRE_Read never affects
        // ResourceManagement_USAR_Rights.
        if (ResourceManagement_FIRE_Read) roleRights.ResourceManagement_FIRE_Rights |= RoleRights.EResourceManagementRights.Read;
        else roleRights.ResourceManagement_FIRE_Rights &= ~RoleRights.EResourceManagementRights.Read;
        if (ResourceManagement_FIRE_Write) roleRights.ResourceManagement_FIRE_Rights |= RoleRights.EResourceManagementRights.Write;
        else roleRights.ResourceManagement_FIRE_Rights &= ~RoleRights.EResourceManagementRights.Write;
        if (ResourceManagement_FIRE_Print) roleRights.ResourceManagement_FIRE_Rights |= RoleRights.EResourceManagementRights.Print;
        else roleRights.ResourceManagement_FIRE_Rights &= ~RoleRights.EResourceManagementRights.Print;
        if (ResourceManagement_FIRE_Delete) roleRights.ResourceManagement_FIRE_Rights |= RoleRights.EResourceManagementRights.Delete;
        else roleRights.ResourceManagement_FIRE_Rights &= ~RoleRights.EResourceManagementRights.Delete;
        if (ResourceManagement_FIRE_ViewStream) roleRights.ResourceManagement_FIRE_Rights |= RoleRights.EResourceManagementRights.ViewStream;
        else roleRights.ResourceManagement_FIRE_Rights &= ~RoleRights.EResourceManagementRights.ViewStream;
        if (ResourceManagement_FIRE_ViewTelemetry) roleRights.ResourceManagement_FIRE_Rights |= RoleRights.EResourceManagementRights.ViewTelemetry;
        else roleRights.ResourceManagement_FIRE_Rights &= ~RoleRights.EResourceManagementRights.ViewTelemetry;
        // The USAR block repeats the FIRE pattern on ResourceManagement_USAR_Rights. Compare the
        // domain on each side when editing.
        if (ResourceManagement_USAR_Read) roleRights.ResourceManagement_USAR_Rights |= RoleRights.EResourceManagementRights.Read;
        else roleRights.ResourceManagement_USAR_Rights &= ~RoleRights.EResourceManagementRights.Read;
        if (ResourceManagement_USAR_Write) roleRights.ResourceManagement_USAR_Rights |= RoleRights.EResourceManagementRights.Write;
        else roleRights.ResourceManagement_USAR_Rights &= ~RoleRights.EResourceManagementRights.Write;
        if (ResourceManagement_USAR_Print) roleRights.ResourceManagement_USAR_Rights |= RoleRights.EResourceManagementRights.Print;
        else roleRights.ResourceManagement_USAR_Rights &= ~RoleRights.EResourceManagementRights.Print;
        if (ResourceManagement_USAR_Delete) roleRights.ResourceManagement_USAR_Rights |= RoleRights.EResourceManagementRights.Delete;
        else roleRights.ResourceManagement_USAR_Rights &= ~RoleRights.EResourceManagementRights.Delete;
        if (ResourceManagement_USAR_ViewStream) roleRights.ResourceManagement_USAR_Rights |= RoleRights.EResourceManagementRights.ViewStream;
        else roleRights.ResourceManagement_USAR_Rights &= ~RoleRights.EResourceManagementRights.ViewStream;
        if (ResourceManagement_USAR_ViewTelemetry) roleRights.ResourceManagement_USAR_Rights |= RoleRights.EResourceManagementRights.ViewTelemetry;
        else roleRights.ResourceManagement_USAR_Rights &= ~RoleRights.EResourceManagementRights.ViewTelemetry;
        // The EMS block writes ResourceManagement_EMS_Rights with the same six members.
        if (ResourceManagement_EMS_Read) roleRights.ResourceManagement_EMS_Rights |= RoleRights.EResourceManagementRights.Read;
        else roleRights.ResourceManagement_EMS_Rights &= ~RoleRights.EResourceManagementRights.Read;
        if (ResourceManagement_EMS_Write) roleRights.ResourceManagement_EMS_Rights |= RoleRights.EResourceManagementRights.Write;
        else roleRights.ResourceManagement_EMS_Rights &= ~RoleRights.EResourceManagementRights.Write;
        if (ResourceManagement_EMS_Print) roleRights.ResourceManagement_EMS_Rights |= RoleRights.EResourceManagementRights.Print;
        else roleRights.ResourceManagement_EMS_Rights &= ~RoleRights.EResourceManagementRights.Print;
        if (ResourceManagement_EMS_Delete) roleRights.ResourceManagement_EMS_Rights |= RoleRights.EResourceManagementRights.Delete;
        else roleRights.ResourceManagement_EMS_Rights &= ~RoleRights.EResourceManagementRights.Delete;
        if (ResourceManagement_EMS_ViewStream) roleRights.ResourceManagement_EMS_Rights |= RoleRights.EResourceManagementRights.ViewStream;
        else roleRights.ResourceManagement_EMS_Rights &= ~RoleRights.EResourceManagementRights.ViewStream;
        if (ResourceManagement_EMS_ViewTelemetry) roleRights.ResourceManagement_EMS_Rights |= RoleRights.EResourceManagementRights.ViewTelemetry;
        else roleRights.ResourceManagement_EMS_Rights &= ~RoleRights.EResourceManagementRights.ViewTelemetry;
        // The POLICE block writes ResourceManagement_POLICE_Rights.
        if (ResourceManagement_POLICE_Read) roleRights.ResourceManagement_POLICE_Rights |= RoleRights.EResourceManagementRights.Read;
        else roleRights.ResourceManagement_POLICE_Rights &= ~RoleRights.EResourceManagementRights.Read;
        if (ResourceManagement_POLICE_Write) roleRights.ResourceManagement_POLICE_Rights |= RoleRights.EResourceManagementRights.Write;
        else roleRights.ResourceManagement_POLICE_Rights &= ~RoleRights.EResourceManagementRights.Write;
        if (ResourceManagement_POLICE_Print) roleRights.ResourceManagement_POLICE_Rights |= RoleRights.EResourceManagementRights.Print;
        else roleRights.ResourceManagement_POLICE_Rights &= ~RoleRights.EResourceManagementRights.Print;
        if (ResourceManagement_POLICE_Delete) roleRights.ResourceManagement_POLICE_Rights |= RoleRights.EResourceManagementRights.Delete;
        else roleRights.ResourceManagement_POLICE_Rights &= ~RoleRights.EResourceManagementRights.Delete;
        if (ResourceManagement_POLICE_ViewStream) roleRights.ResourceManagement_POLICE_Rights |= RoleRights.EResourceManagementRights.ViewStream;
        else roleRights.ResourceManagement_POLICE_Rights &= ~RoleRights.EResourceManagementRights.ViewStream;
        if (ResourceManagement_POLICE_ViewTelemetry) roleRights.ResourceManagement_POLICE_Rights |= RoleRights.EResourceManagementRights.ViewTelemetry;
        else roleRights.ResourceManagement_POLICE_Rights &= ~RoleRights.EResourceManagementRights.ViewTelemetry;
        // The ARMY block writes ResourceManagement_ARMY_Rights.
        if (ResourceManagement_ARMY_Read) roleRights.ResourceManagement_ARMY_Rights |= RoleRights.EResourceManagementRights.Read;
        else roleRights.ResourceManagement_ARMY_Rights &= ~RoleRights.EResourceManagementRights.Read;
        if (ResourceManagement_ARMY_Write) roleRights.ResourceManagement_ARMY_Rights |= RoleRights.EResourceManagementRights.Write;
        else roleRights.ResourceManagement_ARMY_Rights &= ~RoleRights.EResourceManagementRights.Write;
        if (ResourceManagement_ARMY_Print) roleRights.ResourceManagement_ARMY_Rights |= RoleRights.EResourceManagementRights.Print;
        else roleRights.ResourceManagement_ARMY_Rights &= ~RoleRights.EResourceManagementRights.Print;
        if (ResourceManagement_ARMY_Delete) roleRights.ResourceManagement_ARMY_Rights |= RoleRights.EResourceManagementRights.Delete;
        else roleRights.ResourceManagement_ARMY_Rights &= ~RoleRights.EResourceManagementRights.Delete;
        if (ResourceManagement_ARMY_ViewStream) roleRights.ResourceManagement_ARMY_Rights |= RoleRights.EResourceManagementRights.ViewStream;
        else roleRights.ResourceManagement_ARMY_Rights &= ~RoleRights.EResourceManagementRights.ViewStream;
        if (ResourceManagement_ARMY_ViewTelemetry) roleRights.ResourceManagement_ARMY_Rights |= RoleRights.EResourceManagementRights.ViewTelemetry;
        else roleRights.ResourceManagement_ARMY_Rights &= ~RoleRights.EResourceManagementRights.ViewTelemetry;
        // The OTHER block writes ResourceManagement_OTHER_Rights.
        if (ResourceManagement_OTHER_Read) roleRights.ResourceManagement_OTHER_Rights |= RoleRights.EResourceManagementRights.Read;
        else roleRights.ResourceManagement_OTHER_Rights &= ~RoleRights.EResourceManagementRights.Read;
        if (ResourceManagement_OTHER_Write) roleRights.ResourceManagement_OTHER_Rights |= RoleRights.EResourceManagementRights.Write;
        else roleRights.ResourceManagement_OTHER_Rights &= ~RoleRights.EResourceManagementRights.Write;
        if (ResourceManagement_OTHER_Print) roleRights.ResourceManagement_OTHER_Rights |= RoleRights.EResourceManagementRights.Print;
        else roleRights.ResourceManagement_OTHER_Rights &= ~RoleRights.EResourceManagementRights.Print;
        if (ResourceManagement_OTHER_Delete) roleRights.ResourceManagement_OTHER_Rights |= RoleRights.EResourceManagementRights.Delete;
        else roleRights.ResourceManagement_OTHER_Rights &= ~RoleRights.EResourceManagementRights.Delete;
        if (ResourceManagement_OTHER_ViewStream) roleRights.ResourceManagement_OTHER_Rights |= RoleRights.EResourceManagementRights.ViewStream;
        else roleRights.ResourceManagement_OTHER_Rights &= ~RoleRights.EResourceManagementRights.ViewStream;
        if (ResourceManagement_OTHER_ViewTelemetry) roleRights.ResourceManagement_OTHER_Rights |= RoleRights.EResourceManagementRights.ViewTelemetry;
        else roleRights.ResourceManagement_OTHER_Rights &= ~RoleRights.EResourceManagementRights.ViewTelemetry;
        // The ALL block writes only ResourceManagement_ALL_Rights. Setting ALL flags does not fill
        // the other domain fields, so a RoleRights built with only ALL_Read true has Read cleared
        // in FIRE, USAR and the rest, unless the constructor left bits there that these pairs
        // clear anyway.
        if (ResourceManagement_ALL_Read) roleRights.ResourceManagement_ALL_Rights |= RoleRights.EResourceManagementRights.Read;
        else roleRights.ResourceManagement_ALL_Rights &= ~RoleRights.EResourceManagementRights.Read;
        if (ResourceManagement_ALL_Write) roleRights.ResourceManagement_ALL_Rights |= RoleRights.EResourceManagementRights.Write;
        else roleRights.ResourceManagement_ALL_Rights &= ~RoleRights.EResourceManagementRights.Write;
        if (ResourceManagement_ALL_Print) roleRights.ResourceManagement_ALL_Rights |= RoleRights.EResourceManagementRights.Print;
        else roleRights.ResourceManagement_ALL_Rights &= ~RoleRights.EResourceManagementRights.Print;
        if (ResourceManagement_ALL_Delete) roleRights.ResourceManagement_ALL_Rights |= RoleRights.EResourceManagementRights.Delete;
        else roleRights.ResourceManagement_ALL_Rights &= ~RoleRights.EResourceManagementRights.Delete;
        if (ResourceManagement_ALL_ViewStream) roleRights.ResourceManagement_ALL_Rights |= RoleRights.EResourceManagementRights.ViewStream;
        else roleRights.ResourceManagement_ALL_Rights &= ~RoleRights.EResourceManagementRights.ViewStream;
        if (ResourceManagement_ALL_ViewTelemetry) roleRights.ResourceManagement_ALL_Rights |= RoleRights.EResourceManagementRights.ViewTelemetry;
        else roleRights.ResourceManagement_ALL_Rights &= ~RoleRights.EResourceManagementRights.ViewTelemetry;
        // Victims pairs rebuild VictimsRights from six properties, including Import and Export.
        if (Victims_Read) roleRights.VictimsRights |= RoleRights.EVictimsRights.Read;
        else roleRights.VictimsRights &= ~RoleRights.EVictimsRights.Read;
        if (Victims_Write) roleRights.VictimsRights |= RoleRights.EVictimsRights.Write;
        else roleRights.VictimsRights &= ~RoleRights.EVictimsRights.Write;
        if (Victims_Print) roleRights.VictimsRights |= RoleRights.EVictimsRights.Print;
        else roleRights.VictimsRights &= ~RoleRights.EVictimsRights.Print;
        if (Victims_Delete) roleRights.VictimsRights |= RoleRights.EVictimsRights.Delete;
        else roleRights.VictimsRights &= ~RoleRights.EVictimsRights.Delete;
        if (Victims_Import) roleRights.VictimsRights |= RoleRights.EVictimsRights.Import;
        else roleRights.VictimsRights &= ~RoleRights.EVictimsRights.Import;
        if (Victims_Export) roleRights.VictimsRights |= RoleRights.EVictimsRights.Export;
        else roleRights.VictimsRights &= ~RoleRights.EVictimsRights.Export;
        // StationCockpitRights and CockpitRights each get a single pair. Other bits in those
        // fields, if their enums have any, are left as the constructor set them.
        if (StationCockpit_Read) roleRights.StationCockpitRights |= RoleRights.EStationCockpitRights.Read;
        else roleRights.StationCockpitRights &= ~RoleRights.EStationCockpitRights.Read;
        if (Cockpit_Read) roleRights.CockpitRights |= RoleRights.ECockpitRights.Read;
        else roleRights.CockpitRights &= ~RoleRights.ECockpitRights.Read;
        // Eight TacticalMap pairs, followed by the single SymbolToolbox pair, write two separate
        // fields.
        if (TacticalMap_Read) roleRights.TacticalMapRights |= RoleRights.ETacticalMapRights.Read;
        else roleRights.TacticalMapRights &= ~RoleRights.ETacticalMapRights.Read;
        if (TacticalMap_Write) roleRights.TacticalMapRights |= RoleRights.ETacticalMapRights.Write;
        else roleRights.TacticalMapRights &= ~RoleRights.ETacticalMapRights.Write;
        if (TacticalMap_Print) roleRights.TacticalMapRights |= RoleRights.ETacticalMapRights.Print;
        else roleRights.TacticalMapRights &= ~RoleRights.ETacticalMapRights.Print;
        if (TacticalMap_Delete) roleRights.TacticalMapRights |= RoleRights.ETacticalMapRights.Delete;
        else roleRights.TacticalMapRights &= ~RoleRights.ETacticalMapRights.Delete;
        if (TacticalMap_Import) roleRights.TacticalMapRights |= RoleRights.ETacticalMapRights.Import;
        else roleRights.TacticalMapRights &= ~RoleRights.ETacticalMapRights.Import;
        if (TacticalMap_Export) roleRights.TacticalMapRights |= RoleRights.ETacticalMapRights.Export;
        else roleRights.TacticalMapRights &= ~RoleRights.ETacticalMapRights.Export;
        if (TacticalMap_MapViewer) roleRights.TacticalMapRights |= RoleRights.ETacticalMapRights.MapViewer;
        else roleRights.TacticalMapRights &= ~RoleRights.ETacticalMapRights.MapViewer;
        if (TacticalMap_CanTakeOverMap) roleRights.TacticalMapRights |= RoleRights.ETacticalMapRights.CanTakeOverMap;
        else roleRights.TacticalMapRights &= ~RoleRights.ETacticalMapRights.CanTakeOverMap;
        if (SymbolToolbox_Read) roleRights.SymbolToolboxRights |= RoleRights.ESymbolToolboxRights.Read;
        else roleRights.SymbolToolboxRights &= ~RoleRights.ESymbolToolboxRights.Read;
        // MissionEls pairs write MissionElsRights, separate from MissionRights.
        if (MissionEls_Read) roleRights.MissionElsRights |= RoleRights.EMissionElsRights.Read;
        else roleRights.MissionElsRights &= ~RoleRights.EMissionElsRights.Read;
        if (MissionEls_TakeOver) roleRights.MissionElsRights |= RoleRights.EMissionElsRights.TakeOver;
        else roleRights.MissionElsRights &= ~RoleRights.EMissionElsRights.TakeOver;
        if (MissionEls_Heatmap) roleRights.MissionElsRights |= RoleRights.EMissionElsRights.Heatmap;
        else roleRights.MissionElsRights &= ~RoleRights.EMissionElsRights.Heatmap;
        if (MissionEls_Delete) roleRights.MissionElsRights |= RoleRights.EMissionElsRights.Delete;
        else roleRights.MissionElsRights &= ~RoleRights.EMissionElsRights.Delete;
        // CRM pairs use ECRMRights on CrmRights. Shift and Timeline bits are set or cleared one by
        // one.
        if (Crm_Read) roleRights.CrmRights |= RoleRights.ECRMRights.Read;
        else roleRights.CrmRights &= ~RoleRights.ECRMRights.Read;
        if (Crm_Write) roleRights.CrmRights |= RoleRights.ECRMRights.Write;
        else roleRights.CrmRights &= ~RoleRights.ECRMRights.Write;
        if (Crm_ShiftRead) roleRights.CrmRights |= RoleRights.ECRMRights.ShiftRead;
        else roleRights.CrmRights &= ~RoleRights.ECRMRights.ShiftRead;
        if (Crm_ShiftWrite) roleRights.CrmRights |= RoleRights.ECRMRights.ShiftWrite;
        else roleRights.CrmRights &= ~RoleRights.ECRMRights.ShiftWrite;
        if (Crm_TimelineRead) roleRights.CrmRights |= RoleRights.ECRMRights.TimelineRead;
        else roleRights.CrmRights &= ~RoleRights.ECRMRights.TimelineRead;
        if (Crm_TimelineWrite) roleRights.CrmRights |= RoleRights.ECRMRights.TimelineWrite;
        else roleRights.CrmRights &= ~RoleRights.ECRMRights.TimelineWrite;
        if (Crm_TimelinePrint) roleRights.CrmRights |= RoleRights.ECRMRights.TimelinePrint;
        else roleRights.CrmRights &= ~RoleRights.ECRMRights.TimelinePrint;
        // Simulator pairs follow the same order as SetRoleRights, with Read after Export.
        // WriteOnlyOwnData is set or cleared on its own, whatever Simulator_Write holds.
        if (Simulator_Run) roleRights.SimulatorRights |= RoleRights.ESimulatorRights.Run;
        else roleRights.SimulatorRights &= ~RoleRights.ESimulatorRights.Run;
        if (Simulator_Write) roleRights.SimulatorRights |= RoleRights.ESimulatorRights.Write;
        else roleRights.SimulatorRights &= ~RoleRights.ESimulatorRights.Write;
        if (Simulator_Delete) roleRights.SimulatorRights |= RoleRights.ESimulatorRights.Delete;
        else roleRights.SimulatorRights &= ~RoleRights.ESimulatorRights.Delete;
        if (Simulator_Import) roleRights.SimulatorRights |= RoleRights.ESimulatorRights.Import;
        else roleRights.SimulatorRights &= ~RoleRights.ESimulatorRights.Import;
        if (Simulator_Export) roleRights.SimulatorRights |= RoleRights.ESimulatorRights.Export;
        else roleRights.SimulatorRights &= ~RoleRights.ESimulatorRights.Export;
        if (Simulator_Read) roleRights.SimulatorRights |= RoleRights.ESimulatorRights.Read;
        else roleRights.SimulatorRights &= ~RoleRights.ESimulatorRights.Read;
        if (Simulator_WriteOnlyOwnData) roleRights.SimulatorRights |= RoleRights.ESimulatorRights.WriteOnlyOwnData;
        else roleRights.SimulatorRights &= ~RoleRights.ESimulatorRights.WriteOnlyOwnData;
        if (Simulator_Share) roleRights.SimulatorRights |= RoleRights.ESimulatorRights.Share;
        else roleRights.SimulatorRights &= ~RoleRights.ESimulatorRights.Share;
        // DocumentArchive pairs write DocumentArchiveRights, separate from the landmark Documents
        // field further down.
        if (DocumentArchive_Read) roleRights.DocumentArchiveRights |= RoleRights.EDocumentArchiveRights.Read;
        else roleRights.DocumentArchiveRights &= ~RoleRights.EDocumentArchiveRights.Read;
        if (DocumentArchive_Write) roleRights.DocumentArchiveRights |= RoleRights.EDocumentArchiveRights.Write;
        else roleRights.DocumentArchiveRights &= ~RoleRights.EDocumentArchiveRights.Write;
        if (DocumentArchive_Delete) roleRights.DocumentArchiveRights |= RoleRights.EDocumentArchiveRights.Delete;
        else roleRights.DocumentArchiveRights &= ~RoleRights.EDocumentArchiveRights.Delete;
        // Three properties write one field, SevereWeatherRights. SevereWeatherStations_Read maps
        // to Stations_Read while the two resource properties map to Resources_Read and
        // Resources_Write, so one shared field holds bits from two property prefixes.
        if (SevereWeatherResources_Read) roleRights.SevereWeatherRights |= RoleRights.ESevereWeatherRights.Resources_Read;
        else roleRights.SevereWeatherRights &= ~RoleRights.ESevereWeatherRights.Resources_Read;
        if (SevereWeatherResources_Write) roleRights.SevereWeatherRights |= RoleRights.ESevereWeatherRights.Resources_Write;
        else roleRights.SevereWeatherRights &= ~RoleRights.ESevereWeatherRights.Resources_Write;
        if (SevereWeatherStations_Read) roleRights.SevereWeatherRights |= RoleRights.ESevereWeatherRights.Stations_Read;
        else roleRights.SevereWeatherRights &= ~RoleRights.ESevereWeatherRights.Stations_Read;
        // Site pairs write SiteRights from Site_Read and Site_Write.
        if (Site_Read) roleRights.SiteRights |= RoleRights.ESiteRights.Read;
        else roleRights.SiteRights &= ~RoleRights.ESiteRights.Read;
        if (Site_Write) roleRights.SiteRights |= RoleRights.ESiteRights.Write;
        else roleRights.SiteRights &= ~RoleRights.ESiteRights.Write;
        // The eight landmark sections each write their own field. A section's pairs touch only the
        // members listed for it, so for example Share is set or cleared only in
        // LandmarkObjectBasicDataRights.
        if (LandmarkObjectOverview_Read) roleRights.LandmarkObjectOverviewRights |= RoleRights.ELandmarkObjectOverviewRights.Read;
        else roleRights.LandmarkObjectOverviewRights &= ~RoleRights.ELandmarkObjectOverviewRights.Read;
        if (LandmarkObjectOverview_Write) roleRights.LandmarkObjectOverviewRights |= RoleRights.ELandmarkObjectOverviewRights.Write;
        else roleRights.LandmarkObjectOverviewRights &= ~RoleRights.ELandmarkObjectOverviewRights.Write;
        if (LandmarkObjectOverview_Print) roleRights.LandmarkObjectOverviewRights |= RoleRights.ELandmarkObjectOverviewRights.Print;
        else roleRights.LandmarkObjectOverviewRights &= ~RoleRights.ELandmarkObjectOverviewRights.Print;
        if (LandmarkObjectOverview_Import) roleRights.LandmarkObjectOverviewRights |= RoleRights.ELandmarkObjectOverviewRights.Import;
        else roleRights.LandmarkObjectOverviewRights &= ~RoleRights.ELandmarkObjectOverviewRights.Import;
        if (LandmarkObjectBasicData_Read) roleRights.LandmarkObjectBasicDataRights |= RoleRights.ELandmarkObjectBasicDataRights.Read;
        else roleRights.LandmarkObjectBasicDataRights &= ~RoleRights.ELandmarkObjectBasicDataRights.Read;
        if (LandmarkObjectBasicData_Write) roleRights.LandmarkObjectBasicDataRights |= RoleRights.ELandmarkObjectBasicDataRights.Write;
        else roleRights.LandmarkObjectBasicDataRights &= ~RoleRights.ELandmarkObjectBasicDataRights.Write;
        if (LandmarkObjectBasicData_Print) roleRights.LandmarkObjectBasicDataRights |= RoleRights.ELandmarkObjectBasicDataRights.Print;
        else roleRights.LandmarkObjectBasicDataRights &= ~RoleRights.ELandmarkObjectBasicDataRights.Print;
        if (LandmarkObjectBasicData_Delete) roleRights.LandmarkObjectBasicDataRights |= RoleRights.ELandmarkObjectBasicDataRights.Delete;
        else roleRights.LandmarkObjectBasicDataRights &= ~RoleRights.ELandmarkObjectBasicDataRights.Delete;
        if (LandmarkObjectBasicData_Share) roleRights.LandmarkObjectBasicDataRights |= RoleRights.ELandmarkObjectBasicDataRights.Share;
        else roleRights.LandmarkObjectBasicDataRights &= ~RoleRights.ELandmarkObjectBasicDataRights.Share;
        if (LandmarkObjectContacts_Read) roleRights.LandmarkObjectContactsRights |= RoleRights.ELandmarkObjectContactsRights.Read;
        else roleRights.LandmarkObjectContactsRights &= ~RoleRights.ELandmarkObjectContactsRights.Read;
        if (LandmarkObjectContacts_Write) roleRights.LandmarkObjectContactsRights |= RoleRights.ELandmarkObjectContactsRights.Write;
        else roleRights.LandmarkObjectContactsRights &= ~RoleRights.ELandmarkObjectContactsRights.Write;
        if (LandmarkObjectContacts_Print) roleRights.LandmarkObjectContactsRights |= RoleRights.ELandmarkObjectContactsRights.Print;
        else roleRights.LandmarkObjectContactsRights &= ~RoleRights.ELandmarkObjectContactsRights.Print;
        if (LandmarkObjectContacts_Import) roleRights.LandmarkObjectContactsRights |= RoleRights.ELandmarkObjectContactsRights.Import;
        else roleRights.LandmarkObjectContactsRights &= ~RoleRights.ELandmarkObjectContactsRights.Import;
        if (LandmarkObjectContacts_Delete) roleRights.LandmarkObjectContactsRights |= RoleRights.ELandmarkObjectContactsRights.Delete;
        else roleRights.LandmarkObjectContactsRights &= ~RoleRights.ELandmarkObjectContactsRights.Delete;
        // FireDepartment, PreventiveFp, Rescue and Hazards each get three pairs: Read, Write and
        // Print.
        if (LandmarkObjectFireDepartment_Read) roleRights.LandmarkObjectFireDepartmentRights |= RoleRights.ELandmarkObjectFireDepartmentRights.Read;
        else roleRights.LandmarkObjectFireDepartmentRights &= ~RoleRights.ELandmarkObjectFireDepartmentRights.Read;
        if (LandmarkObjectFireDepartment_Write) roleRights.LandmarkObjectFireDepartmentRights |= RoleRights.ELandmarkObjectFireDepartmentRights.Write;
        else roleRights.LandmarkObjectFireDepartmentRights &= ~RoleRights.ELandmarkObjectFireDepartmentRights.Write;
        if (LandmarkObjectFireDepartment_Print) roleRights.LandmarkObjectFireDepartmentRights |= RoleRights.ELandmarkObjectFireDepartmentRights.Print;
        else roleRights.LandmarkObjectFireDepartmentRights &= ~RoleRights.ELandmarkObjectFireDepartmentRights.Print;
        if (LandmarkObjectPreventiveFp_Read) roleRights.LandmarkObjectPreventiveFpRights |= RoleRights.ELandmarkObjectPreventiveFpRights.Read;
        else roleRights.LandmarkObjectPreventiveFpRights &= ~RoleRights.ELandmarkObjectPreventiveFpRights.Read;
        if (LandmarkObjectPreventiveFp_Write) roleRights.LandmarkObjectPreventiveFpRights |= RoleRights.ELandmarkObjectPreventiveFpRights.Write;
        else roleRights.LandmarkObjectPreventiveFpRights &= ~RoleRights.ELandmarkObjectPreventiveFpRights.Write;
        if (LandmarkObjectPreventiveFp_Print) roleRights.LandmarkObjectPreventiveFpRights |= RoleRights.ELandmarkObjectPreventiveFpRights.Print;
        else roleRights.LandmarkObjectPreventiveFpRights &= ~RoleRights.ELandmarkObjectPreventiveFpRights.Print;
        if (LandmarkObjectRescue_Read) roleRights.LandmarkObjectRescueRights |= RoleRights.ELandmarkObjectRescueRights.Read;
        else roleRights.LandmarkObjectRescueRights &= ~RoleRights.ELandmarkObjectRescueRights.Read;
        if (LandmarkObjectRescue_Write) roleRights.LandmarkObjectRescueRights |= RoleRights.ELandmarkObjectRescueRights.Write;
        else roleRights.LandmarkObjectRescueRights &= ~RoleRights.ELandmarkObjectRescueRights.Write;
        if (LandmarkObjectRescue_Print) roleRights.LandmarkObjectRescueRights |= RoleRights.ELandmarkObjectRescueRights.Print;
        else roleRights.LandmarkObjectRescueRights &= ~RoleRights.ELandmarkObjectRescueRights.Print;
        if (LandmarkObjectHazards_Read) roleRights.LandmarkObjectHazardsRights |= RoleRights.ELandmarkObjectHazardsRights.Read;
        else roleRights.LandmarkObjectHazardsRights &= ~RoleRights.ELandmarkObjectHazardsRights.Read;
        if (LandmarkObjectHazards_Write) roleRights.LandmarkObjectHazardsRights |= RoleRights.ELandmarkObjectHazardsRights.Write;
        else roleRights.LandmarkObjectHazardsRights &= ~RoleRights.ELandmarkObjectHazardsRights.Write;
        if (LandmarkObjectHazards_Print) roleRights.LandmarkObjectHazardsRights |= RoleRights.ELandmarkObjectHazardsRights.Print;
        else roleRights.LandmarkObjectHazardsRights &= ~RoleRights.ELandmarkObjectHazardsRights.Print;
        // Documents gets four pairs, including Delete, in LandmarkObjectDocumentsRights.
        if (LandmarkObjectDocuments_Read) roleRights.LandmarkObjectDocumentsRights |= RoleRights.ELandmarkObjectDocumentsRights.Read;
        else roleRights.LandmarkObjectDocumentsRights &= ~RoleRights.ELandmarkObjectDocumentsRights.Read;
        if (LandmarkObjectDocuments_Write) roleRights.LandmarkObjectDocumentsRights |= RoleRights.ELandmarkObjectDocumentsRights.Write;
        else roleRights.LandmarkObjectDocumentsRights &= ~RoleRights.ELandmarkObjectDocumentsRights.Write;
        if (LandmarkObjectDocuments_Print) roleRights.LandmarkObjectDocumentsRights |= RoleRights.ELandmarkObjectDocumentsRights.Print;
        else roleRights.LandmarkObjectDocumentsRights &= ~RoleRights.ELandmarkObjectDocumentsRights.Print;
        if (LandmarkObjectDocuments_Delete) roleRights.LandmarkObjectDocumentsRights |= RoleRights.ELandmarkObjectDocumentsRights.Delete;
        else roleRights.LandmarkObjectDocumentsRights &= ~RoleRights.ELandmarkObjectDocumentsRights.Delete;
        // OverviewFilter and Logistics pairs write their own fields. Logistics_Dispatch is handled
        // apart from Logistics_Write.
        if (OverviewFilter_Read) roleRights.OverviewFilterRights |= RoleRights.EOverviewFilterRights.Read;
        else roleRights.OverviewFilterRights &= ~RoleRights.EOverviewFilterRights.Read;
        if (OverviewFilter_Write) roleRights.OverviewFilterRights |= RoleRights.EOverviewFilterRights.Write;
        else roleRights.OverviewFilterRights &= ~RoleRights.EOverviewFilterRights.Write;
        if (OverviewFilter_Delete) roleRights.OverviewFilterRights |= RoleRights.EOverviewFilterRights.Delete;
        else roleRights.OverviewFilterRights &= ~RoleRights.EOverviewFilterRights.Delete;
        if (Logistics_Read) roleRights.LogisticsRights |= RoleRights.ELogisticsRights.Read;
        else roleRights.LogisticsRights &= ~RoleRights.ELogisticsRights.Read;
        if (Logistics_Write) roleRights.LogisticsRights |= RoleRights.ELogisticsRights.Write;
        else roleRights.LogisticsRights &= ~RoleRights.ELogisticsRights.Write;
        if (Logistics_Dispatch) roleRights.LogisticsRights |= RoleRights.ELogisticsRights.Dispatch;
        else roleRights.LogisticsRights &= ~RoleRights.ELogisticsRights.Dispatch;
        // The Checklists pairs are the last writes. A new right appended to the property list
        // needs its pair added after these to keep the lists aligned.
        if (Checklists_Read) roleRights.ChecklistsRights |= RoleRights.EChecklistsRights.Read;
        else roleRights.ChecklistsRights &= ~RoleRights.EChecklistsRights.Read;
        if (Checklists_Write) roleRights.ChecklistsRights |= RoleRights.EChecklistsRights.Write;
        else roleRights.ChecklistsRights &= ~RoleRights.EChecklistsRights.Write;
        if (Checklists_Delete) roleRights.ChecklistsRights |= RoleRights.EChecklistsRights.Delete;
        else roleRights.ChecklistsRights &= ~RoleRights.EChecklistsRights.Delete;

        // Returns the built value and leaves the properties unchanged, so calling this again
        // without edits rebuilds the same listed bits. After SetRoleRights(r), the result matches
        // r on every listed flag whose members are distinct bits, while all other bits come from
        // new RoleRights() instead of r.
        return roleRights;
    }
}
