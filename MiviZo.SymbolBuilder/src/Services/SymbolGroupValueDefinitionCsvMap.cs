using System.Reflection.Metadata;
using CsvHelper.Configuration;
using MiviZo.SymbolBuilder.Models;

namespace MiviZo.SymbolBuilder.Services
{
    /// <summary>
    /// Dynamically maps CSV columns to SymbolGroupValueDefinition, based on whichever headers exist in the file.
    /// </summary>
    internal sealed class SymbolGroupValueDefinitionCsvMap
        : ClassMap<SymbolGroupValueDefinition>
    {
        /// <summary>
        /// Pass your “ALL CAPS headers for Gruppenwerte CSV” list here 
        /// (e.g. combined known + dynamic headers).
        /// </summary>
        public SymbolGroupValueDefinitionCsvMap(string[] additionalHeaders)
        {
            // 1) CAV_ID → CavId (required)
            Map(m => m.CavId, true)
                .Name("CAV_ID");

            // Required column; a file without IS_RETIRED fails when its records are read.
            Map(m => m.IsRetired, true)
                .Name("IS_RETIRED");

            Map(m => m.FieldGroup, true)
                .Name("FIELD_GROUP");

            // 2) Values: DYNAMICALY look for CV_VALUE1…CV_VALUEn & DESCRIPTION1…DESCRIPTIONn
            Map(m => m.Values, true)
                .ConvertUsing(row =>
                {
                    var list = new List<SymbolGroupValueDefinition.GroupValue>();
                    // Value columns are numbered from 1; the number becomes the field id matched
                    // against the header's FIELD columns.
                    int i = 1;

                    // Reads pairs CV_VALUE1/DESCRIPTION1, CV_VALUE2/DESCRIPTION2 and so on until
                    // neither column of a number exists.
                    while (true)
                    {
                        var valColName  = $"CV_VALUE{i}";
                        var descColName = $"DESCRIPTION{i}";

                        // if neither header exists, we’re done
                        if (!row.TryGetField<string>(valColName, out var rawVal) &&
                            !row.TryGetField<string>(descColName, out var rawDesc))
                        {
                            // Stops at the first missing number, so if CV_VALUE3 and DESCRIPTION3
                            // are both absent, column 4 is never read.
                            break;
                        }

                        // if field exists but is empty, skip
                        rawVal = row.GetField(valColName)  ?? string.Empty;
                        rawDesc = row.GetField(descColName) ?? string.Empty;
                        if (string.IsNullOrWhiteSpace(rawVal) && string.IsNullOrWhiteSpace(rawDesc))
                        {
                            // A pair with both cells blank adds nothing but still advances,
                            // keeping later field ids aligned with their column numbers.
                            i++;
                            continue;
                        }

                        // A value with only a description, or only a value, is still added; the
                        // missing part becomes an empty string.
                        list.Add(new SymbolGroupValueDefinition.GroupValue
                        {
                            FieldId     = i,
                            Value       = rawVal.Trim(),
                            Description = rawDesc.Trim()
                        });

                        i++;
                    }

                    return list;
                });
        }

        // Uppercase every header before matching
        public static string PrepHeaderMatching(string header, int idx)
            => header.ToUpper();
    }

}
