/*
 * Extends the CsvHelper configuration with the import's field mappings and entity field
 * descriptions, so code that receives the configuration can also apply per-column value mappings.
 */
using System.Collections.Generic;

using CsvHelper.Configuration;

using DomainServices.Contracts.Administration.CsvImport;

namespace DomainServices.Services.Administration.CsvImport;

public class CsvConfigurationWithFieldMappings : CsvConfiguration
{
    public List<FieldMappingContract> FieldMappings { get; set; }

    /// <summary>
    /// Entries flagged with ShouldUseAvailableValuesMapping allow their columns' values to be
    /// translated.
    /// </summary>
    public List<FieldInfoContract> EntityFields { get; set; }

    public CsvConfigurationWithFieldMappings(System.Globalization.CultureInfo cultureInfo, List<FieldMappingContract> fieldMappings, List<FieldInfoContract> entityFields)
        : base(cultureInfo)
    {
        FieldMappings = fieldMappings;
        EntityFields = entityFields;
    }
}
