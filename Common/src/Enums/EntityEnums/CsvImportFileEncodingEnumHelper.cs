/*
 * Maps the CSV import encoding choice to a System.Text.Encoding: ASCII and the two Windows code
 * pages are named explicitly, and every other value, including undefined ones, falls back to
 * UTF-8.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

public static class CsvImportFileEncodingEnumHelper
{
    public static System.Text.Encoding GetTextEncoding(this CsvImportFileEncodingEnum csvImportFileEncoding)
    {
        return csvImportFileEncoding switch
        {
            CsvImportFileEncodingEnum.ASCII => System.Text.Encoding.ASCII,
            CsvImportFileEncodingEnum.Windows1250 => System.Text.Encoding.GetEncoding("windows-1250"),
            CsvImportFileEncodingEnum.Windows1252 => System.Text.Encoding.GetEncoding("windows-1252"),
            _ => System.Text.Encoding.UTF8
        };
    }
}
