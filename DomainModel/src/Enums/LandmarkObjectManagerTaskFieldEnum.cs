/*
 * Lists the fields of a landmark object manager task, each with a translation key. Values run 1 to
 * 8 from Number to SubSectionCustomName.
 */
using Common.Attributes;

namespace DomainModel.Enums;

public enum LandmarkObjectManagerTaskFieldEnum
{
  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_Number")]
  Number = 1,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_Status")]
  Status,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_RecipientId")]
  RecipientId,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_SenderId")]
  SenderId,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_Tab")]
  Tab,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_Section")]
  Section,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_SubSection")]
  SubSection,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_SubSectionCustomName")]
  SubSectionCustomName,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_SubSectionItemNumber")]
  SubSectionItemNumber = 7,

  [TranslationKey("LandmarkObjectManagerTaskFieldEnum_Note")]
  Note,
}
