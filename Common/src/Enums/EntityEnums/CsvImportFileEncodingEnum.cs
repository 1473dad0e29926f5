/*
 * Names the text encodings for CSV import files, numbered 1 to 4: UTF-8, ASCII, and the Windows
 * 1250 and 1252 code pages. Each has its own translation key.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    /// <summary>
    /// Record coding format
    /// </summary>
    public enum CsvImportFileEncodingEnum
    {
        [TranslationKey("CsvImportFileEncodingEnum_UTF8")]
        UTF8 = 1,

        [TranslationKey("CsvImportFileEncodingEnum_ASCII")]
        ASCII = 2,

        [TranslationKey("CsvImportFileEncodingEnum_Windows1250")]
        Windows1250 = 3,

        [TranslationKey("CsvImportFileEncodingEnum_Windows1252")]
        Windows1252 = 4,
    }
}
