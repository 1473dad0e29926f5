using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The category of a message. ElsMessage, Message, Note and ExternalMessage keep the numbers the
/// REST interface uses (RestApiMessageCategoryEnum). OverviewFilterOptions marks the categories the
/// overview filter offers; see MessageCategoryEnumHelper and OverviewService.
/// </summary>
[TranslationKey("Enum_MessageCategory")]
[GenerateClientEnum]
public enum MessageCategoryEnum
{
    [TranslationKey("Enum_MessageCategory_ElsMessage")]
    [OverviewFilterOptions(true, true)]
    ElsMessage = 1,

    [TranslationKey("Enum_MessageCategory_Message")]
    [OverviewFilterOptions(true, true)]
    Message = 2,

    [TranslationKey("Enum_MessageCategory_Note")]
    [OverviewFilterOptions(true, true)]
    Note = 3,

    [TranslationKey("Enum_MessageCategory_InformationNote")]
    [OverviewFilterOptions(true, true)]
    InformationNote = 4,

    [TranslationKey("Enum_MessageCategory_ProcessingNote")]
    [OverviewFilterOptions(true, true)]
    ProcessingNote = 5,

    [TranslationKey("Enum_MessageCategory_DispatchNote")]
    [OverviewFilterOptions(true, true)]
    DispatchNote = 6,

    [TranslationKey("Enum_MessageCategory_CompletionNote")]
    [OverviewFilterOptions(true, true)]
    CompletionNote = 7,

    [TranslationKey("Enum_MessageCategory_CompletionInformation")]
    [OverviewFilterOptions(true, true)]
    CompletionInformation = 8,

    [TranslationKey("Enum_MessageCategory_ExternalMessage")]
    [OverviewFilterOptions(true, true)]
    ExternalMessage = 9,

    [TranslationKey("Enum_MessageCategory_MapNote")]
    [OverviewFilterOptions(true, true)]
    MapNote = 10,

    [TranslationKey("Enum_MessageCategory_MissionNote")]
    [OverviewFilterOptions(true, true)]
    MissionNote = 11,

    [TranslationKey("Enum_MessageCategory_StructureChange")]
    [OverviewFilterOptions(true, true)]
    StructureChange = 12,

    [TranslationKey("Enum_MessageCategory_TelemetryMessage")]
    [OverviewFilterOptions(true, true)]
    TelemetryMessage = 13,

    [TranslationKey("Enum_MessageCategory_VictimsReport")]
    [OverviewFilterOptions(true, true)]
    VictimsReport = 14,

    [TranslationKey("Enum_MessageCategory_VictimsTransportReport")]
    [OverviewFilterOptions(true, true)]
    VictimsTransportReport = 15,

    [TranslationKey("Enum_MessageCategory_VideoDokumentationMessage")]
    [OverviewFilterOptions(true, true)]
    VideoDokumentationNote = 16,

    [TranslationKey("Enum_MessageCategory_Logistic")]
    [OverviewFilterOptions(true, true)]
    Logistic = 17,

    [TranslationKey("Enum_MessageCategory_LogisticRequirement")]
    [OverviewFilterOptions(true, true)]
    LogisticRequirement = 18,

    /// <summary>
    /// A CRM task message: it has a CrmTaskId and no priority (check constraints CHK_Message_*).
    /// </summary>
    [TranslationKey("Enum_MessageCategory_CrmMessage")]
    [OverviewFilterOptions(true, true)]
    CrmTask = 19,

    [TranslationKey("Enum_MessageCategory_System")]
    SystemNote = 20,

    /// <summary>
    /// Not numbered (MessageCategoryEnumHelper.MessageCategoriesWithoutNumbering).
    /// </summary>
    SimulationTimerStatus = 21,
}
