/*
 * Simulation item kinds numbered from Unknown = 1 to Information = 4; each has a translation key,
 * and only Event and Information have images.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum SimulationItemTypeEnum
{
    [TranslationKey("SimulationItemTypeEnum_Unknown")]
    Unknown = 1,

    [TranslationKey("SimulationItemTypeEnum_Message")]
    Message,
    
    [TranslationKey("SimulationItemTypeEnum_Event")]
    [Image("icon-TrainingEvent")]
    Event,
    
    [TranslationKey("SimulationItemTypeEnum_Information")]
    [Image("icon-Info")]
    Information
}
