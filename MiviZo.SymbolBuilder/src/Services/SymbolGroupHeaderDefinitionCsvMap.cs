using System.Reflection.Metadata.Ecma335;
using CsvHelper.Configuration;
using MiviZo.SymbolBuilder.Models;

namespace MiviZo.SymbolBuilder.Services
{
    /// <summary>
    /// Dynamically maps CSV columns to SymbolGroupHeaderDefinition,
    /// based on whichever headers exist in the file.
    /// </summary>
    internal sealed class SymbolGroupHeaderDefinitionCsvMap
        : ClassMap<SymbolGroupHeaderDefinition>
    {
        /// <summary>
        /// Pass your ALL CAPS header list here (e.g. combined known + dynamic headers).
        /// </summary>
        public SymbolGroupHeaderDefinitionCsvMap(string[] additionalHeaders)
        {
            // 1) NAME → Name (required)
            Map(m => m.Name, true)
                .Name("NAME");

            // 2) IS_RESTRICTIVE → IsRestrictive (required)
            Map(m => m.IsRestrictive, true)
                .Name("IS_RESTRICTIVE");

            // 3) Dynamically look for FIELD1…FIELDn, build a List<Field>
            Map(m => m.Fields, true)
                .ConvertUsing(row =>
                {
                    // Header columns are named FIELD1, FIELD2 and so on; the number after FIELD
                    // becomes the field id that value columns refer to.
                    var list = new List<SymbolGroupHeaderDefinition.SymbolGroupHeaderField>();
                    // iterate over *all* CSV header names
                    foreach (var header in additionalHeaders.Where(h => h.StartsWith("FIELD", StringComparison.OrdinalIgnoreCase)))
                    {
                        // grab the text value
                        var raw = row.GetField(header) ?? string.Empty;
                        // Empty header cells are skipped, so gaps in the field numbering are
                        // allowed and produce no entry.
                        if (string.IsNullOrEmpty(raw)) continue;

                        // convert “FIELD1” → 1, “FIELD2” → 2, etc.
                        if (int.TryParse(header.Replace("FIELD", ""), out var fieldNumber))
                        {
                            // Headers like "FIELD_GROUP" fail the number parse and are ignored, so
                            // only purely numbered FIELD columns become fields.
                            list.Add(new SymbolGroupHeaderDefinition.SymbolGroupHeaderField
                            {
                                FieldId   = fieldNumber,
                                Name = raw.Trim()
                            });
                        }
                    }
                    // Fields come out in the order the columns appear in the file, not sorted by
                    // number.
                    return list;
                });
        }

        // Uppercase every header before matching
        public static string PrepHeaderMatching(string header, int idx)
            => header.ToUpper();
    }

}
