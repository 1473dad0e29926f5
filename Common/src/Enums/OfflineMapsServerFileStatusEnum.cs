/*
 * Processing states of offline map files on the server, numbered 1 to 5, each with a picker-dialog
 * translation key.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum OfflineMapsServerFileStatusEnum
{
    [TranslationKey("ExistingOfflinePickerDialog_FileNotProcessed")]
    NotProcessed = 1,

    [TranslationKey("ExistingOfflinePickerDialog_FileProcessed")]
    Processed,

    [TranslationKey("ExistingOfflinePickerDialog_FileProcessingError")]
    ProcessingError,

    /// <summary>
    /// This is value 4; its key ends in UnrecognizedContentZipFile rather than the member name.
    /// </summary>
    [TranslationKey("ExistingOfflinePickerDialog_UnrecognizedContentZipFile")]
    UnrecognizedFileTypeInsideZip,

    [TranslationKey("ExistingOfflinePickerDialog_FileNotExists")]
    FileNotExists
}
