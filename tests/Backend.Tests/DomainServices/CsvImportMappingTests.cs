using System.Text;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Services.Administration.CsvImport;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Services.CommonServices;

namespace Backend.Tests.DomainServicesRules;

/// <summary>
/// CSV import of radio channels: the configuration service maps the file's columns onto the form
/// contract, and the file loader reads the rows with the program's own collaborators.
/// </summary>
public class CsvImportMappingTests
{
    // The radio channel fields the entity fields loader offers; the type column maps values.
    private static readonly List<FieldInfoContract> EntityFields =
    [
        new(nameof(RadioChannelFormInputContract.Name), "Name", isMandatory: true),
        new(nameof(RadioChannelFormInputContract.Type), "Type", CsvFieldTypeEnum.Enum, availableValues: [new("TMO", "TMO", true), new("DMO", "DMO", true)]),
        new(nameof(RadioChannelFormInputContract.SpeedDial), "Speed dial"),
    ];

    private static async Task<LoadCsvFileResultContract<RadioChannelFormInputContract>> Load(string csv, List<FieldMappingContract> mappings, int maximumRows = 1000)
    {
        var bytes = Encoding.UTF8.GetBytes(csv);
        var contract = new ImportCsvFileContract
        {
            ImportObjectType = CsvImportObjectTypeEnum.RadioChannel, Delimiter = ";", HasHeaderRecord = true, Encoding = CsvImportFileEncodingEnum.UTF8,
            File = new FormFile(new MemoryStream(bytes), 0, bytes.Length, "file", "channels.csv"), FieldMappings = mappings,
        };
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["CsvImport:MaximumNumberOfRows"] = maximumRows.ToString() }).Build();
        var exceptionStore = new CsvHelperExceptionStore();
        var loader = new CsvImportFileLoaderService(configuration, new DefaultEnumValueSetterService(), exceptionStore, new CsvAttachmentMemoryStreamProvider(), new FileContractService(null));

        return await loader.Load<RadioChannelFormInputContract>(contract, new CsvConfigurationService(exceptionStore).Get(contract, EntityFields), mappings);
    }

    private static FieldMappingContract Map(string field, params (string Csv, string Mapped)[] values) =>
        new() { EntityFieldName = field, AvailableValuesMapping = values.Select(v => new AvailableValueMappingContract { CsvValue = v.Csv, MappedValue = v.Mapped }).ToList() };

    [Fact]
    public async Task Columns_are_mapped_by_position_and_csv_values_translated_to_the_chosen_values()
    {
        var result = await Load("Kanal;Art;Kurzwahl\nFunk 1;analog;7\nFunk 2;digital;8\n",
            [Map("Name"), Map("Type", ("analog", "TMO"), ("digital", "DMO")), Map("SpeedDial")]);

        Assert.True(result.Success);
        Assert.Equal(["Kanal", "Art", "Kurzwahl"], result.Headers);
        Assert.Collection(result.Rows,
            r => { Assert.Equal("Funk 1", r.Name); Assert.Equal(RadioChannelTypeEnum.TMO, r.Type); Assert.Equal(7, r.SpeedDial); Assert.Equal(1, r.CsvImportFileRowNumber); },
            r => { Assert.Equal("Funk 2", r.Name); Assert.Equal(RadioChannelTypeEnum.DMO, r.Type); Assert.Equal(2, r.CsvImportFileRowNumber); });
    }

    [Fact]
    public async Task A_csv_value_without_a_mapping_falls_back_to_the_first_enum_member()
    {
        var result = await Load("Kanal;Art\nFunk 3;unknown\n", [Map("Name"), Map("Type", ("analog", "TMOA"))]);

        Assert.Equal(RadioChannelTypeEnum.DMO, Assert.Single(result.Rows).Type);
    }

    [Fact]
    public async Task An_unreadable_cell_skips_its_row_and_is_reported_with_its_data_row_and_column()
    {
        var result = await Load("Kanal;Kurzwahl\nFunk 1;5\nFunk 2;abc\n", [Map("Name"), Map("SpeedDial")]);

        Assert.Equal("Funk 1", Assert.Single(result.Rows).Name);
        Assert.Equal(1, result.Skipped);
        var error = Assert.Single(result.Errors);
        Assert.Equal(2, error.Row);
        Assert.Equal(1, error.Column);
        Assert.Equal("Kurzwahl", error.CsvField);
        Assert.Equal("abc", error.Value);
        Assert.Equal("Speed dial", error.CsvColumnMappingField);
    }

    [Fact]
    public async Task More_rows_than_the_configured_maximum_are_refused()
    {
        await Assert.ThrowsAsync<ValidationErrorException>(() => Load("Kanal\nFunk 1\nFunk 2\n", [Map("Name")], maximumRows: 1));
    }

    [Fact]
    public async Task Xml_file_read_in_a_windows_code_page_keeps_accents_semicolons_and_quotes_in_its_values()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var bytes = Encoding.GetEncoding(1252).GetBytes("<Import><ImportData><Name>Müller; \"Hans\"</Name><SpeedDial>7</SpeedDial></ImportData></Import>");
        var exceptionStore = new CsvHelperExceptionStore();
        var loader = new CsvImportFileLoaderService(new ConfigurationBuilder().Build(), new DefaultEnumValueSetterService(), exceptionStore, new CsvAttachmentMemoryStreamProvider(), new FileContractService(null));

        var contract = await loader.ConvertXmlToCsvFileContract(new LoadCsvFileContract { Encoding = CsvImportFileEncodingEnum.Windows1252, File = new FormFile(new MemoryStream(bytes), 0, bytes.Length, "file", "channels.xml") });
        var result = await loader.Load<object>(contract, new CsvConfigurationService(exceptionStore).Get(contract));

        Assert.Equal(["Name", "SpeedDial"], result.Headers);
        Assert.Equal("Müller; \"Hans\"", ((IDictionary<string, object>)Assert.Single(result.Rows))["Name"]);
    }
}
