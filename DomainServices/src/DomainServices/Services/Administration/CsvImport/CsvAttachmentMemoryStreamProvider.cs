/*
 * Applies per-column value mappings in place to CSV records that were already read as dynamic
 * objects, then writes them back as a UTF-8 CSV stream with the same configuration. Field mappings
 * are matched to columns by position, so fieldMappings[i] pairs with headers[i], and both lists
 * must follow the CSV column order. The returned stream is left open at position 0 for the caller
 * to read and dispose.
 */
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Interfaces.Administration.CsvImport;

using FastMember;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using CsvHelper;

namespace DomainServices.Services.Administration.CsvImport;

internal class CsvAttachmentMemoryStreamProvider : ICsvAttachmentMemoryStreamProvider
{
    public MemoryStream GetWithAppliedAvailableValuesMapping(List<FieldMappingContract> fieldMappings, CsvConfigurationWithFieldMappings csvConfiguration, List<string> headers, List<dynamic> records)
    {
        var memoryStream = new MemoryStream();

        var fieldsWithAvailableValuesMapping = csvConfiguration.EntityFields
            .Where(x => x.ShouldUseAvailableValuesMapping)
            .Select(x => x.FieldName);

        for (var i = 0; i < fieldMappings.Count; ++i)
        {
            var containsFieldWithAvailableValuesMapping = fieldsWithAvailableValuesMapping?.Contains(fieldMappings[i].EntityFieldName) == true;
            var containsAvailableValueMappingForEntityField = fieldMappings[i].AvailableValuesMapping != null && fieldMappings[i].AvailableValuesMapping.Any();
            var existsCsvDefaultValue = !string.IsNullOrWhiteSpace(fieldMappings[i].DefaultValue);

            // A mapping is processed only when it has a default value, or when its entity field is
            // flagged for available-values mapping and the mapping has entries; all other columns
            // are left untouched.
            if (!(containsFieldWithAvailableValuesMapping || existsCsvDefaultValue) || (!containsAvailableValueMappingForEntityField && !existsCsvDefaultValue))
            {
                continue;
            }

            // Duplicate CsvValue entries make ToDictionary throw; when the mapping has no entries,
            // an empty dictionary is used.
            var availableValuesMapping = fieldMappings[i].AvailableValuesMapping?.Any() == true ? fieldMappings[i].AvailableValuesMapping?.ToDictionary(x => x.CsvValue, x => x.MappedValue) : [];

            foreach (var record in records)
            {
                var property = ObjectAccessor.Create(record);

                // A default value takes precedence over the mapping and is written under the
                // entity field name in every record.
                if (!string.IsNullOrWhiteSpace(fieldMappings[i].DefaultValue))
                {
                    property[fieldMappings[i].EntityFieldName] = fieldMappings[i].DefaultValue;
                }
                else
                {
                    // Without a header row, the dynamic record's members are named Field followed
                    // by the header entry.
                    var csvValue = property[csvConfiguration.HasHeaderRecord ? headers[i] : $@"Field{headers[i]}"];

                    if (availableValuesMapping.ContainsKey(csvValue))
                    {
                        property[csvConfiguration.HasHeaderRecord ? headers[i] : $@"Field{headers[i]}"] = availableValuesMapping[csvValue];
                    }
                    else
                    {
                        // Values missing from the mapping are blanked: if Y maps to true, a cell
                        // holding Y becomes true and a cell holding N becomes empty.
                        property[csvConfiguration.HasHeaderRecord ? headers[i] : $@"Field{headers[i]}"] = string.Empty;
                    }
                }
            }
        }

        // leaveOpen keeps the memory stream usable after both writers are disposed at the end of
        // this block.
        using (TextWriter streamWriter = new StreamWriter(memoryStream, Encoding.UTF8, -1, leaveOpen: true))
        using (var csvWriter = new CsvWriter(streamWriter, csvConfiguration))
        {
            csvWriter.WriteRecords(records);
            csvWriter.Flush();
            streamWriter.Flush();
            // Both writers are flushed before rewinding, so every byte is in the stream when the
            // caller reads it from the start.
            memoryStream.Position = 0;
        }

        return memoryStream;
    }
}
