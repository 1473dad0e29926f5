namespace Common.Enums.EntityEnums;

/// <summary>
/// The type of a scripted training simulator item. Stored as a nullable number; no member is named
/// by the code yet.
/// </summary>
public enum MessageForTrainingSimulatorTypeEnum
{
}
