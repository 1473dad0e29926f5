/*
 * Loads an uploaded CSV into typed records plus a list of header names, and can first turn an XML
 * upload into a semicolon-delimited CSV. Load reads the file twice: once through GetHeaders for
 * the first record's field names, then through GetRecords for the rows. GetRecords reads the
 * file's memory stream directly, or, when available-values mappings apply, a stream rebuilt by the
 * attachment stream provider. Parse errors gathered in the exception store are reported with the
 * result, and the caller's configuration loses its ReadingExceptionOccurred callback once loading
 * ends.
 */
using System.Text;
using System.Xml.Linq;
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using DomainModel;
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Interfaces.Administration.CsvImport;
using Interfaces.CommonServices;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Administration.CsvImport;

internal class CsvImportFileLoaderService : ICsvImportFileLoaderService
{
    /// <summary>
    /// Row cap used when the configuration key is absent.
    /// </summary>
    private const int DefaultMaximumNumberOfRows = 1000;
    
    private readonly IConfiguration configuration;
    private readonly IDefaultEnumValueSetterService defaultEnumValueSetterService;
    /// <summary>
    /// Its Errors list is read after parsing to fill Errors and Skipped in the result.
    /// </summary>
    private readonly ICsvHelperExceptionStore csvHelperExceptionStore;
    private readonly ICsvAttachmentMemoryStreamProvider csvAttachmentMemoryStreamProvider;
    private readonly IFileContractService fileContractService;

    protected string MaximumNumberOfRowsKey => "CsvImport:MaximumNumberOfRows";

    public CsvImportFileLoaderService(
        IConfiguration configuration,
        IDefaultEnumValueSetterService defaultEnumValueSetterService,
        ICsvHelperExceptionStore csvHelperExceptionStore,
        ICsvAttachmentMemoryStreamProvider csvAttachmentMemoryStreamProvider,
        IFileContractService fileContractService)
    {
        this.configuration = configuration;
        this.defaultEnumValueSetterService = defaultEnumValueSetterService;
        this.csvHelperExceptionStore = csvHelperExceptionStore;
        this.csvAttachmentMemoryStreamProvider = csvAttachmentMemoryStreamProvider;
        this.fileContractService = fileContractService;
    }

    /// <summary>
    /// Skipped counts distinct error rows: errors on rows 3, 3 and 7 give 2. A BadDataException
    /// becomes a translated message, a ValidationErrorException such as the row-limit error passes
    /// through unchanged, and anything else is wrapped with its own message.
    /// </summary>
    public async Task<LoadCsvFileResultContract<T>> Load<T>(LoadCsvFileContract loadCsvFileContract, CsvConfiguration csvConfiguration, List<FieldMappingContract>? fieldMappings = null)
    {
        try
        {
            var headers = await GetHeaders(loadCsvFileContract, csvConfiguration);
            var records = await GetRecords<T>(loadCsvFileContract, csvConfiguration, fieldMappings);

            return new LoadCsvFileResultContract<T>
            {
                Success = true,
                Headers = headers,
                Rows = records,
                Skipped = csvHelperExceptionStore.Errors.Select(x => x.Row).Distinct().Count(),
                Errors = csvHelperExceptionStore.Errors
            };
        }
        catch (BadDataException)
        {
            throw new ValidationErrorException(new ValidationError() { ClientMessage = new TranslatedClientMessage("CsvImport_CouldNotLoadCsvFileError")});
        }
        catch (ValidationErrorException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new ValidationErrorException(new ValidationError() { ClientMessage = new PlainClientMessage(ex.Message)});
        }
        finally
        {
            // Runs on success and on failure, so the passed configuration never keeps the callback
            // after this call.
            csvConfiguration.ReadingExceptionOccurred = null;
        }
    }

    /// <summary>
    /// Mutates and returns the same contract: File becomes the generated CSV, and Delimiter and
    /// HasHeaderRecord are set to match how ConvertXmlToCsvIFormFile writes it.
    /// </summary>
    public async Task<T> ConvertXmlToCsvFileContract<T>(T importCsvFileContract) where T : LoadCsvFileContract
    {
        string xmlContent;
        using (var reader = new StreamReader(importCsvFileContract.File.OpenReadStream(), GetEncoding(importCsvFileContract.Encoding)))
        {
            xmlContent = await reader.ReadToEndAsync();
        }

        importCsvFileContract.File = ConvertXmlToCsvIFormFile(xmlContent);
        importCsvFileContract.Delimiter = ";";
        importCsvFileContract.HasHeaderRecord = true;

        return importCsvFileContract;
    }

    private async Task<List<T>> GetRecords<T>(LoadCsvFileContract loadCsvFileContract, CsvConfiguration csvConfiguration, List<FieldMappingContract>? fieldMappings = null)
    {
        var csvConfigurationWithFieldMappings = csvConfiguration as CsvConfigurationWithFieldMappings;
        
        // This branch runs only when mappings are given and the configuration is the field-mapping
        // subtype with at least one field using available-values mapping; otherwise the plain path
        // below runs.
        if (fieldMappings != null && csvConfigurationWithFieldMappings?.EntityFields.Where(x => x.ShouldUseAvailableValuesMapping).Any() == true)
        {
            var headers = await GetHeaders(loadCsvFileContract, csvConfiguration);
            // Passing null mappings sends this nested call down the plain path, so raw values are
            // read as objects and the row cap applies there.
            var values = await GetRecords<object>(loadCsvFileContract, csvConfiguration, null);
            
            using var streamReader = new StreamReader(csvAttachmentMemoryStreamProvider.GetWithAppliedAvailableValuesMapping(fieldMappings, csvConfigurationWithFieldMappings, headers, values), Encoding.UTF8, true);

            // Nullable DateTime fields in the rebuilt stream are parsed as two-digit day, month,
            // then four-digit year, separated by dots.
            var typeConverterOptions = new TypeConverterOptions { Formats = new[] { "dd.MM.yyyy" } };
            csvConfiguration.TypeConverterOptionsCache.AddOptions<DateTime?>(typeConverterOptions);

            using var csvReader = new CsvReader(streamReader, csvConfiguration);
            var records = csvReader.GetRecords<T>().ToList();
            // Records holding enum values that fail to match are given default values by the
            // setter service.
            return defaultEnumValueSetterService.SetForRecordsWithInvalidEnumValue(records.ToList())!;
        }
        
        await using var memoryStream = await fileContractService.GetMemoryStream(loadCsvFileContract);
        using var streamReader2 = new StreamReader(memoryStream, loadCsvFileContract.Encoding.GetTextEncoding(), true);
        
        using var csvReader2 = new CsvReader(streamReader2, csvConfiguration);
        var records2 = csvReader2.GetRecords<T>().ToList();
            
        // The cap is checked only after all rows are read. With no configured value, 1001 rows
        // fail with the number 1000 in the message.
        if (records2.Count > GetMaximumNumberOfRows())
        {
            throw new ValidationErrorException(new ValidationError { ClientMessage = new TranslatedClientMessage("CsvImport_MaximumNumberOfRowsExceededError", new Dictionary<string, string>{{"number", GetMaximumNumberOfRows().ToString()}})});
        }
        
        return defaultEnumValueSetterService.SetForRecordsWithInvalidEnumValue(records2.ToList())!;
    }

    /// <summary>
    /// Only the first record is read. With a header record its field names are used; without one,
    /// positional names are made, so three columns give "1", "2", "3".
    /// </summary>
    private async Task<List<string>> GetHeaders(LoadCsvFileContract loadCsvFileContract, CsvConfiguration csvConfiguration, List<FieldMappingContract>? fieldMappings = null)
    {
        using var streamReader = new StreamReader(await fileContractService.GetMemoryStream(loadCsvFileContract), loadCsvFileContract.Encoding.GetTextEncoding(), true);
        using var csvReader = new CsvReader(streamReader, csvConfiguration);

        csvReader.Read();
        var record = csvReader.GetRecord<dynamic>();
        var fields = (IDictionary<string, object?>)record;

        var headers = csvConfiguration.HasHeaderRecord ?
            fields.Select(x => x.Key.ToString()).ToList() :
            Enumerable.Range(1, fields.Count()).Select(x => $"{x}").ToList();

        // add manually all fields, that need to be provided by default values, since they are not present in csv anyway
        if (fieldMappings?.Any(x => !string.IsNullOrWhiteSpace(x.DefaultValue)) == true)
        {
            headers.AddRange(fieldMappings.Where(x => !string.IsNullOrWhiteSpace(x.DefaultValue)).Select(x => x.EntityFieldName));
        }

        return headers;
    }

    private int GetMaximumNumberOfRows()
    {
        // Reading as a nullable int lets a missing key fall back to the default.
        return this.configuration.GetValue<int?>(MaximumNumberOfRowsKey) ?? DefaultMaximumNumberOfRows;
    }

    private static IFormFile ConvertXmlToCsvIFormFile(string xmlContent, char delimiter = ';')
    {
        // Tabs and line breaks are removed everywhere, including inside element text, so every
        // value ends up on one line.
        xmlContent = xmlContent.Replace("\t", "");
        xmlContent = xmlContent.Replace("\r", "");
        xmlContent = xmlContent.Replace("\n", "");

        var xDoc = XDocument.Parse(xmlContent);

        // Find the root element
        var rootElements = xDoc.Root?.Elements();
        // The root must have at least one child element; each child becomes one CSV row.
        if (rootElements is null || rootElements.Any() == false)
            throw new Exception("No elements found in XML.");

        // Collect all unique headers from all ImportData elements
        var headers = new HashSet<string>();

        // Headers are the union of child element names across all rows. If one row has Name and
        // Age and another has Name and City, the columns are Name, Age and City, and each row gets
        // empty fields for the names it lacks.
        foreach (var element in rootElements)
        {
            var elementHeaders = element.Elements()
                .Select(e => e.Name.LocalName)
                .ToList();

            elementHeaders.ForEach(x => headers.Add(x));
        }

        // Generate CSV content
        var csvBuilder = new StringBuilder();

        // Add headers
        csvBuilder.AppendLine(string.Join(delimiter, headers));

        // Process each ImportData element
        foreach (var element in rootElements)
        {
            // Values follow the header set's enumeration order, so every row lines up with the
            // header line; a missing child gives an empty field.
            var values = headers.Select(header =>
                EscapeCsvField(element.Element(header)?.Value ?? "", delimiter)
            );

            csvBuilder.AppendLine(string.Join(delimiter, values));
        }

        // The converted text is encoded as UTF-8 with a byte-order mark.
        var memoryStream = new MemoryStream(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(csvBuilder.ToString())).ToArray());
        // The whole stream is exposed as a form file named "file" with file name "converted.csv".
        var formFile = new FormFile(memoryStream, 0, memoryStream.Length, "file", "converted.csv")
        {
            Headers = new HeaderDictionary(),
            ContentType = "text/csv",
        };

        return formFile;
    }

    /// <summary>
    /// A field is quoted only if it holds the delimiter or a quote, and inner quotes are doubled:
    /// a"b becomes "a""b". Line breaks are already gone, so they never need quoting.
    /// </summary>
    private static string EscapeCsvField(string value, char delimiter) =>
        value.Contains(delimiter) || value.Contains('"')
            ? $"\"{value.Replace("\"", "\"\"")}\""
            : value;

    /// <summary>
    /// Any enum value not listed falls back to UTF-8.
    /// </summary>
    private Encoding GetEncoding(CsvImportFileEncodingEnum encoding) => encoding switch
    {
        CsvImportFileEncodingEnum.UTF8 => Encoding.UTF8,
        CsvImportFileEncodingEnum.ASCII => Encoding.ASCII,
        CsvImportFileEncodingEnum.Windows1250 => Encoding.GetEncoding(1250),
        CsvImportFileEncodingEnum.Windows1252 => Encoding.GetEncoding(1252),
        _ => Encoding.UTF8,
    };
}
