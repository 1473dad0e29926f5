/*
 * Initial data sources with implicit values, from DefaultDataLevelAB at 0 to CmdxFile at 3, each
 * with a translation key.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum InitialDataTypeEnum
{
    [TranslationKey("InitialDataType_DefaultDataLevelAB")]
    DefaultDataLevelAB,

    [TranslationKey("InitialDataType_DefaultDataLevelCD")]
    DefaultDataLevelCD,

    [TranslationKey("InitialDataType_SimpleData")]
    SimpleData,

    [TranslationKey("InitialDataType_CmdxFile")]
    CmdxFile
}
