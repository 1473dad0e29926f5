/*
 * Imports administrative entities such as radio channels, resources, personnel, landmark objects
 * and inventory stock from CSV or XML files, and builds CSV templates and exports for these object
 * types. XML input is first turned into a CSV file contract, so both formats share one path. Rows
 * are parsed against the entity field list and CSV configuration for the chosen object type, and
 * some types are cast to the form contract their service expects. The rows are then checked for
 * uniqueness inside the file and added, updated or skipped one by one through an entity service,
 * within a data transaction and a synchronization event transaction. The instance counts added,
 * updated and skipped rows during an import and pushes progress to the client and to a shared
 * import status store.
 */
using CsvHelper;
using CsvHelper.Configuration;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common;
using Common.Exceptions;
using Common.Logging;
using DomainServices.Contracts.Administration.ActiveUsers;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Administration.Victims;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using DomainServices.Interfaces.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Administration.Resources.Personnel;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.Victims;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.Symbols;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Interfaces;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Globalization;
using System.Text;
using Enums;
using Interfaces.Administration.Reports;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using DomainServices.Interfaces.Victims;
using IVictimService = DomainServices.Interfaces.Administration.Victims.IVictimService;
using global::Interfaces.LogisticModule;

namespace DomainServices.Services.Administration.CsvImport;

/// <summary>
/// The counters declared below are instance state. A run resets them in ClearCounters, changes them
/// row by row, and reads them for both the final result and the progress notifications.
/// </summary>
internal class CsvImportService : ICsvImportService
{
    private readonly ILogger logger;
    private readonly IPersonnelService personnelService;
    private readonly IResourceService resourceService;
    private readonly IResourceTypeService resourceTypeService;
    private readonly IAlarmKeywordService alarmKeywordService;
    private readonly ICsvImportFileLoaderService csvImportFileLoaderService;
    private readonly IRadioChannelService radioChannelService;
    private readonly ICommunicationDeviceService communicationDeviceService;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly ICsvConfigurationService csvConfigurationService;
    private readonly ICsvImportEntityFieldsLoaderService csvImportEntityFieldsLoaderService;
    private readonly IFormInputContractCustomCastService formInputContractCustomCastService;
    private readonly ISynchronizationMasterService synchronizationMasterService;
    private readonly ILocalizationProvider localizationProvider;
    private readonly ILandmarkObjectDataService landmarkObjectDataService;
    private readonly ICsvImportUniquenessValidationService csvImportUniquenessValidationService;
    private readonly IVictimService victimService;
    private readonly ISymbolService symbolService;
    private readonly IReportsService reportsService;
    private readonly ILandmarkObjectContactService landmarkObjectContactService;
    private readonly IMessageAbbreviationService messageAbbreviationService;
    private readonly IUserService userService;
    private readonly ICsvImportClientNotifier csvImportClientNotifier;
    private readonly ICsvImportContainer importCsvContainer;
    private readonly IUserSessionManager userSessionManager;
    private readonly IInventoryService inventoryService;
    private readonly IAdministrativeEntityService administrativeEntityService;

    /// <summary>
    /// Per-run totals of rows added, updated and skipped by the row loop. Skipped here does not
    /// include rows dropped by the loader; those are added in only when the final result is built.
    /// </summary>
    private int Added { get; set; }
    private int Updated { get; set; }
    private int Skipped { get; set; }

    /// <summary>
    /// Number of rows handed to the row loop. It serves as the final threshold that forces a
    /// progress notification when any counter reaches it.
    /// </summary>
    private int InputCount { get; set; }

    /// <summary>
    /// Prefixed to a field's type description in the template's second row to mark a required
    /// column, e.g. "*Text".
    /// </summary>
    private readonly string requiredFieldSign = "*";

    public CsvImportService(IReportsService reportsService,
        ILogger logger,
        IPersonnelService personnelService,
        ICsvImportFileLoaderService csvImportFileLoaderService,
        IRadioChannelService radioChannelService,
        ICommunicationDeviceService communicationDeviceService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ICsvConfigurationService csvConfigurationService,
        IAlarmKeywordService alarmKeywordService,
        IResourceService resourceService,
        IResourceTypeService resourceTypeService,
        ICsvImportEntityFieldsLoaderService csvImportEntityFieldsLoaderService,
        IFormInputContractCustomCastService formInputContractCustomCastService,
        ISynchronizationMasterService synchronizationMasterService,
        ILocalizationProvider localizationProvider,
        ILandmarkObjectDataService landmarkObjectDataService,
        ICsvImportUniquenessValidationService csvImportUniquenessValidationService,
        ISymbolService symbolService,
        ILandmarkObjectContactService landmarkObjectContactService,
        IMessageAbbreviationService messageAbbreviationService,
        IVictimService victimService,
        IUserService userService,
        ICsvImportClientNotifier csvImportClientNotifier,
        ICsvImportContainer importCsvContainer,
        IAdministrativeEntityService administrativeEntityService,
        IUserSessionManager userSessionManager,
        IInventoryService inventoryService)
    {
        this.logger = logger;
        this.personnelService = personnelService;
        this.csvImportFileLoaderService = csvImportFileLoaderService;
        this.radioChannelService = radioChannelService;
        this.communicationDeviceService = communicationDeviceService;
        this.dataContextProvider = dataContextProvider;
        this.csvConfigurationService = csvConfigurationService;
        this.alarmKeywordService = alarmKeywordService;
        this.resourceService = resourceService;
        this.resourceTypeService = resourceTypeService;
        this.csvImportEntityFieldsLoaderService = csvImportEntityFieldsLoaderService;
        this.formInputContractCustomCastService = formInputContractCustomCastService;
        this.synchronizationMasterService = synchronizationMasterService;
        this.localizationProvider = localizationProvider;
        this.landmarkObjectDataService = landmarkObjectDataService;
        this.csvImportUniquenessValidationService = csvImportUniquenessValidationService;
        this.symbolService = symbolService;
        this.landmarkObjectContactService = landmarkObjectContactService;
        this.messageAbbreviationService = messageAbbreviationService;
        this.reportsService = reportsService;
        this.victimService = victimService;
        this.userService = userService;
        this.csvImportClientNotifier = csvImportClientNotifier;
        this.importCsvContainer = importCsvContainer;
        this.userSessionManager = userSessionManager;
        this.inventoryService = inventoryService;
        this.administrativeEntityService = administrativeEntityService;
    }

    /// <summary>
    /// Parses the file as untyped rows so the client can show a preview and map columns to entity
    /// fields. The configuration here is built without the entity field list, unlike the import
    /// path. The entity fields are returned alongside so the client can offer them as mapping
    /// targets.
    /// </summary>
    public async Task<LoadCsvFileForPreviewResultContract> LoadFileForPreview(LoadCsvFileContract loadCsvFileContract)
    {
        var entityFields = await csvImportEntityFieldsLoaderService.GetEntityFields(loadCsvFileContract.ImportObjectType);

        var csvConfiguration = csvConfigurationService.Get(loadCsvFileContract);

        var csvLoadResult = await csvImportFileLoaderService.Load<object>(loadCsvFileContract, csvConfiguration);

        // Each row comes back as a dynamic object that is read as a name-to-value dictionary. Its
        // values are turned into strings, with nulls becoming empty strings, so every preview row
        // is a plain list of texts in column order.
        return new()
        {
            Success = csvLoadResult.Success,
            Headers = csvLoadResult.Headers,
            Rows = csvLoadResult.Rows
                .Select(x => ((IDictionary<string, object>)x)
                    .Select(a => a.Value == null ? string.Empty : a.Value.ToString())
                    .ToList()).ToList(),
            EntityFields = entityFields
        };
    }

    /// <summary>
    /// Converts the XML upload into an equivalent CSV file contract, then runs the normal CSV
    /// preview on it. The preview result therefore has the same shape for both formats.
    /// </summary>
    public async Task<LoadCsvFileForPreviewResultContract> LoadXmlFileForPreview(LoadCsvFileContract loadCsvFileContract)
    {
        loadCsvFileContract = await csvImportFileLoaderService.ConvertXmlToCsvFileContract(loadCsvFileContract);
        return await LoadFileForPreview(loadCsvFileContract);
    }

    /// <summary>
    /// Same conversion as the XML preview, followed by the full CSV import, so XML imports obey the
    /// same validation, transaction and counter rules.
    /// </summary>
    public async Task<ImportCsvFileResultContract> ImportXmlFile(ImportCsvFileContract contract)
    {
        contract = await csvImportFileLoaderService.ConvertXmlToCsvFileContract(contract);
        return await ImportFile(contract);
    }

    /// <summary>
    /// Picks the row contract type for the object type, loads the file into it, and hands the rows
    /// to the matching entity service. For some types the loaded rows are first cast to the
    /// contract that service accepts. An object type with no case here returns null instead of a
    /// result contract, so callers receive no result object for it.
    /// </summary>
    public async Task<ImportCsvFileResultContract> ImportFile(ImportCsvFileContract importCsvFileContract)
    {
        switch (importCsvFileContract.ImportObjectType)
        {
            case CsvImportObjectTypeEnum.RadioChannel:
                var loadedRadioChannelRows = await LoadFileForImport<RadioChannelFormInputContract>(importCsvFileContract);
                return await ImportLoadedRows(loadedRadioChannelRows, radioChannelService, importCsvFileContract);

            case CsvImportObjectTypeEnum.CommunicationDevice:
                var loadedCommunicationDeviceRows = await LoadFileForImport<CommunicationDeviceFormInputContract>(importCsvFileContract);
                return await ImportLoadedRows(loadedCommunicationDeviceRows, communicationDeviceService, importCsvFileContract);

            case CsvImportObjectTypeEnum.AlarmKeyword:
                var loadedAlarmKeywordRows = await LoadFileForImport<FormAlarmKeywordInputContract>(importCsvFileContract);
                return await ImportLoadedRows(loadedAlarmKeywordRows, alarmKeywordService, importCsvFileContract);

            case CsvImportObjectTypeEnum.Resource:
                var loadedResourceRows = await LoadFileForImport<CsvImportAddEditResourceContract>(importCsvFileContract);
                // Resource rows need their resource type resolved before the resource service can
                // take them. Rows that fail that cast are dropped and reported as errors.
                var castedResourceRows = await CastToAddEditResourceContract(loadedResourceRows);
                return await ImportLoadedRows(castedResourceRows, resourceService, importCsvFileContract);

            case CsvImportObjectTypeEnum.Personnel:
                var loadedPersonnelRows = await LoadFileForImport<CsvImportPersonnelFormInputContract>(importCsvFileContract);
                var castedPersonnelRows = await CastToPersonnelFormInputContract(loadedPersonnelRows);
                return await ImportLoadedRows(castedPersonnelRows, personnelService, importCsvFileContract);
            case CsvImportObjectTypeEnum.ResourceType:
                var loadedResourceType = await LoadFileForImport<FormResourceTypeInputContract>(importCsvFileContract);
                var castedResourceType = await CastToAddEditResourceTypeContract(loadedResourceType);
                return await ImportLoadedRows(castedResourceType, resourceTypeService, importCsvFileContract);
            case CsvImportObjectTypeEnum.Report:
                var reports = await LoadFileForImport<ReportFormInputContract>(importCsvFileContract);
                return await ImportLoadedRows(reports, reportsService, importCsvFileContract);
            case CsvImportObjectTypeEnum.LandmarkObject:
                var landmarkObjects = await LoadFileForImport<CsvImportLandmarkObjectInputContract>(importCsvFileContract);
                var castedObjectInputContracts = await CastToLandmarkObjectInputContract(landmarkObjects);
                return await ImportLoadedRows(castedObjectInputContracts, landmarkObjectDataService, importCsvFileContract);
            case CsvImportObjectTypeEnum.LandmarkObject_Contact_Person:
                var contactsPerson = await LoadFileForImport<CsvImportLandmarkObjectContactPersonFormContract>(importCsvFileContract);
                // Contact rows carry no landmark object of their own. The parent id sent with the
                // import request becomes the landmark object of every contact.
                var castedContactsPerson = CastToLandmarkObjectContactFormContract(contactsPerson, importCsvFileContract.ParentId);
                return await ImportLoadedRows(castedContactsPerson, landmarkObjectContactService, importCsvFileContract);
            case CsvImportObjectTypeEnum.LandmarkObject_Contact_Department:
                var contactsDepartment = await LoadFileForImport<CsvImportLandmarkObjectContactDepartmentFormContract>(importCsvFileContract);
                var castedContactsDepartment = CastToLandmarkObjectContactFormContract(contactsDepartment, importCsvFileContract.ParentId);
                return await ImportLoadedRows(castedContactsDepartment, landmarkObjectContactService, importCsvFileContract);
            case CsvImportObjectTypeEnum.MessageAbbreviation:
                var messageAbbreviations = await LoadFileForImport<MessageAbbreviationFormInputContract>(importCsvFileContract);
                return await ImportLoadedRows(messageAbbreviations, messageAbbreviationService, importCsvFileContract);
            case CsvImportObjectTypeEnum.Victim:
                var victims = await LoadFileForImport<AddEditVictimContract>(importCsvFileContract);
                return await ImportLoadedRows(victims, victimService, importCsvFileContract);
            case CsvImportObjectTypeEnum.InventoryItems:
                var stockContracts = await LoadFileForImport<StockCsvContract>(importCsvFileContract);
                // Stock rows are tied to the landmark object given as the parent id. With no
                // parent id they get an empty Guid.
                var castedStockContracts = CastToStockContract(stockContracts, importCsvFileContract.ParentId);
                return await ImportLoadedRows(castedStockContracts, inventoryService, importCsvFileContract);
            // Export-only types such as ActiveUsers fall through to here.
            default:
                return null;
        }
    }

    /// <summary>
    /// Unlike the preview, the CSV configuration here is built with the entity field list, and the
    /// client's field mappings are applied. Each row is therefore bound to the typed contract T and
    /// keeps its file row number for error messages.
    /// </summary>
    private async Task<LoadCsvFileResultContract<T>> LoadFileForImport<T>(ImportCsvFileContract importCsvFileContract)
        where T : IFormInputContract, ICsvImportContractWithRowNumber
    {
        var entityFields = await csvImportEntityFieldsLoaderService.GetEntityFields(importCsvFileContract.ImportObjectType);

        var csvConfiguration = csvConfigurationService.Get(importCsvFileContract, entityFields);

        return await csvImportFileLoaderService.Load<T>(importCsvFileContract, csvConfiguration, importCsvFileContract.FieldMappings);
    }

    /// <summary>
    /// Loads all resource types and the allowed resource type mapping values once, then casts each
    /// row with them. Rows whose cast reports an error are left out of the result, and their errors
    /// are added to the loader's errors through Cast. With ImportOnlyCorrectItems off, these errors
    /// make the whole import fail before any row is written.
    /// </summary>
    private async Task<LoadCsvFileResultContract<AddEditResourceContract>> CastToAddEditResourceContract(LoadCsvFileResultContract<CsvImportAddEditResourceContract> loadCsvFileResult)
    {
        var resourceTypes = await resourceTypeService.GetAllAsync();

        var availableMappingValuesForResourceType = await csvImportEntityFieldsLoaderService.GetResourceTypesForResource();

        var rows = new List<AddEditResourceContract>();
        var castErrors = new List<ImportErrorContract>();

        foreach (var originalRow in loadCsvFileResult.Rows)
        {
            var castResult = formInputContractCustomCastService.Cast(originalRow, resourceTypes, availableMappingValuesForResourceType);

            if (castResult.HasError)
            {
                castErrors.Add(castResult.Error);
            }
            else
            {
                rows.Add(castResult.Contract);
            }
        }

        return loadCsvFileResult.Cast(rows, castErrors);
    }

    /// <summary>
    /// Resolves a symbol id for each row from its symbol name. It changes the loaded rows in place
    /// and returns the same result object. Rows with a blank name are left untouched. If the search
    /// returns nothing, SymbolId keeps whatever value the row already had. One symbol search runs
    /// per named row.
    /// </summary>
    private async Task<LoadCsvFileResultContract<FormResourceTypeInputContract>> CastToAddEditResourceTypeContract(LoadCsvFileResultContract<FormResourceTypeInputContract> loadCsvFileResult)
    {
        foreach(var originalRow in loadCsvFileResult.Rows)
        {
            if(string.IsNullOrWhiteSpace(originalRow.SymbolName))
            {
                continue;
            }

            var searchContract = new GetSymbolsSearchContract
            {
                Name = originalRow.SymbolName,
                ShowOnlyResourceServicesSymbols = true,
                Category = SymbolCategoryEnum.All
            };
            var resourceSymbols = await symbolService.GetSymbols(searchContract);
            if(resourceSymbols is not null && resourceSymbols.Symbols.Any())
            {
                // The best candidate is chosen in this order: an exact match ignoring case, then a
                // name that starts with the given text, then the shortest name. For "Truck" with
                // candidates "Fire Truck", "Truck Large" and "truck", the pick is "truck". Without
                // "truck", it is "Truck Large", because it starts with the text and "Fire Truck"
                // does not.
                var resourceSymbol = resourceSymbols.Symbols
                    .OrderByDescending(s => s.SymbolName.Equals(originalRow.SymbolName, StringComparison.OrdinalIgnoreCase))
                    .ThenByDescending(s => s.SymbolName.StartsWith(originalRow.SymbolName, StringComparison.OrdinalIgnoreCase))
                    .ThenBy(s => s.SymbolName.Length)
                    .FirstOrDefault();

                originalRow.SymbolId = resourceSymbol?.Id;
            }

        }


        return loadCsvFileResult;
    }


    /// <summary>
    /// Resource types are loaded once and shared by every row's cast, so this costs one lookup
    /// however many rows there are. Cast here returns a contract directly, so no rows are dropped
    /// and no errors are added at this step.
    /// </summary>
    private async Task<LoadCsvFileResultContract<PersonnelFormInputContract>> CastToPersonnelFormInputContract(LoadCsvFileResultContract<CsvImportPersonnelFormInputContract> loadCsvFileResult)
    {
        var resourceTypes = await resourceTypeService.GetAllAsync();

        var rows = loadCsvFileResult.Rows
            .Select(originalRow => formInputContractCustomCastService.Cast(originalRow, resourceTypes))
            .ToList();

        return loadCsvFileResult.Cast(rows);
    }

    /// <summary>
    /// Landmark type symbols are fetched once and used to resolve each row's symbol. Row count and
    /// loader errors carry over unchanged.
    /// </summary>
    private async Task<LoadCsvFileResultContract<LandmarkObjectInputContract>> CastToLandmarkObjectInputContract(LoadCsvFileResultContract<CsvImportLandmarkObjectInputContract> loadCsvFileResult)
    {
        var symbols = await symbolService.GetLandmarkTypesSymbols();

        var rows = loadCsvFileResult.Rows.Select(originalRow => formInputContractCustomCastService.Cast(originalRow, symbols)).ToList();

        return loadCsvFileResult.Cast(rows);
    }

    /// <summary>
    /// Department and person contact rows are both cast to the same contact form contract, tied to
    /// the landmark object given as parentId. This overload handles department contacts.
    /// </summary>
    private LoadCsvFileResultContract<LandmarkObjectContactFormContract> CastToLandmarkObjectContactFormContract(
        LoadCsvFileResultContract<CsvImportLandmarkObjectContactDepartmentFormContract> loadCsvFileResult, Guid? landmarkObjectId)
    {
        var rows = loadCsvFileResult.Rows
            .Select(originalRow => formInputContractCustomCastService.Cast(originalRow, landmarkObjectId))
            .ToList();

        return loadCsvFileResult.Cast(rows);
    }

    /// <summary>
    /// Person contact counterpart of the overload above. It uses the same landmark object binding.
    /// </summary>
    private LoadCsvFileResultContract<LandmarkObjectContactFormContract> CastToLandmarkObjectContactFormContract(
        LoadCsvFileResultContract<CsvImportLandmarkObjectContactPersonFormContract> loadCsvFileResult, Guid? landmarkObjectId)
    {
        var rows = loadCsvFileResult.Rows
            .Select(originalRow => formInputContractCustomCastService.Cast(originalRow, landmarkObjectId))
            .ToList();

        return loadCsvFileResult.Cast(rows);
    }

    /// <summary>
    /// No type change takes place. The rows are mutated in place inside Select, and ToList forces
    /// that to run before Cast is called.
    /// </summary>
    private LoadCsvFileResultContract<StockCsvContract> CastToStockContract(
        LoadCsvFileResultContract<StockCsvContract> loadCsvFileResult, Guid? landmarkObjectId)
    {
        var rows = loadCsvFileResult.Rows
            .Select(x =>
            {
                // An absent parent id yields Guid.Empty rather than null, because the stock
                // contract field receives a non-null Guid here.
                x.LandMarkObjectId = landmarkObjectId ?? Guid.Empty;
                return x;
            })
            .ToList();

        return loadCsvFileResult.Cast(rows);
    }

    /// <summary>
    /// Turns loaded rows into an import result. Loader errors abort the import unless the caller
    /// chose to import only the correct rows. InvalidOperationException becomes a failed result
    /// that carries the message. ValidationErrorException, including the uniqueness and per-row
    /// errors, passes through to the caller. Any other exception is logged and rethrown as a
    /// ValidationErrorException that holds its message.
    /// </summary>
    private async Task<ImportCsvFileResultContract> ImportLoadedRows<T>(LoadCsvFileResultContract<T> loadCsvFileResultContract,
        IImportableEntityService<T> entityService, ImportCsvFileContract importCsvFileContract) where T : IFormInputContract, ICsvImportContractWithRowNumber
    {
        // With loader errors and ImportOnlyCorrectItems off, nothing is written. The result
        // reports zero added and updated, and the loader's skipped count and errors.
        if (loadCsvFileResultContract.Errors.Any() && !importCsvFileContract.ImportOnlyCorrectItems)
        {
            return new ImportCsvFileResultContract
            {
                Success = false,
                Added = 0,
                Updated = 0,
                Skipped = loadCsvFileResultContract.Skipped,
                Errors = loadCsvFileResultContract.Errors
            };
        }

        try
        {
            // Resets the per-run counters and sets the input count before any row is processed, so
            // progress and totals describe only this run.
            ClearCounters(loadCsvFileResultContract.Rows.Count);

            // Throws before any write if rows in the file duplicate each other, so a file with
            // internal duplicates changes nothing.
            ValidateRowUniqueness(loadCsvFileResultContract.Rows, importCsvFileContract.HasHeaderRecord);

            await ImportLoadedRows(loadCsvFileResultContract.Rows, entityService, importCsvFileContract.OverwriteExistingItems);

            // The skipped total joins rows skipped as existing items during the loop with rows the
            // loader skipped. Loader errors are still returned, so partially imported files report
            // what was left out.
            return new ImportCsvFileResultContract
            {
                Success = true,
                Added = Added,
                Updated = Updated,
                Skipped = Skipped + loadCsvFileResultContract.Skipped,
                Errors = loadCsvFileResultContract.Errors
            };
        }
        catch (InvalidOperationException ex)
        {
            // Unlike the other exceptions, this one is reported as a failed result rather than
            // thrown. The counters are not included in that result.
            logger.Error(ex);
            return new ImportCsvFileResultContract
            {
                Success = false,
                ExceptionMessage = ex.Message,
            };
        }
        catch (ValidationErrorException)
        {
            // Validation errors already hold client messages, so they are passed on unchanged
            // instead of being wrapped again.
            throw;
        }
        catch (Exception ex)
        {
            // Logged first, then wrapped so the client receives a plain message built from the
            // exception and its inner exception.
            logger.Error(ex);
            throw new ValidationErrorException(GetValidationError(ex));
        }
    }

    /// <summary>
    /// Builds a two-row template with semicolon delimiters. The first row holds the localized
    /// column names and the second describes each column's expected value. The bytes are taken only
    /// after flushing, so they include both rows.
    /// </summary>
    public async Task<byte[]> CsvTemplate(CsvImportObjectTypeEnum csvImportObjectTypeEnum)
    {
        var entityFields = await csvImportEntityFieldsLoaderService.GetEntityFields(csvImportObjectTypeEnum);

        // The current culture governs how CsvHelper formats values. The StreamWriter below uses
        // Encoding.UTF8, whose preamble puts a byte order mark at the start of the output.
        var csvConfiguration = new CsvConfiguration(CultureInfo.CurrentCulture)
        {
            Delimiter = ";",
            Encoding = Encoding.UTF8
        };

        using var memoryStream = new MemoryStream();
        using var streamWriter = new StreamWriter(memoryStream, Encoding.UTF8);

        using var csvWriter = new CsvWriter(streamWriter, csvConfiguration);

        foreach (var field in entityFields)
        {
            csvWriter.WriteField(localizationProvider.GetLocalizedValue(field.FieldDisplayName));
        }

        csvWriter.NextRecord();

        foreach (var field in entityFields)
        {
            var typeText = new StringBuilder();
            // Enum columns list their localized allowed values separated by "/", e.g. "Yes/No".
            // Every other column shows the localized name of its field type.
            if (field.FieldType == CsvFieldTypeEnum.Enum)
            {
                foreach (var availableValue in field.AvailableValues)
                {
                    if (typeText.Length > 0)
                    {
                        typeText.Append("/");
                    }

                    typeText.Append(localizationProvider.GetLocalizedValue(availableValue.Name));
                }
            }
            else
            {
                typeText.Append(localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(field.FieldType)));
            }

            // The marker is inserted at position 0 after the text is built. A required enum with
            // values A and B therefore becomes "*A/B".
            if (field.IsRequired)
            {
                typeText.Insert(0, requiredFieldSign);
            }

            csvWriter.WriteField(typeText);
        }
        csvWriter.NextRecord();

        // The StreamWriter buffers text, so it is flushed before reading the memory stream.
        // Without the flush, the returned bytes can miss the end of the file.
        streamWriter.Flush();
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Writes a header from the entity fields, then data rows for the object types that have an
    /// export routine. Any other type yields a header-only file. parentId is used only for
    /// inventory items.
    /// </summary>
    public async Task<byte[]> CsvExport(CsvImportObjectTypeEnum csvImportObjectTypeEnum, Guid? parentId = null)
    {
        var entityFields = await csvImportEntityFieldsLoaderService.GetEntityFields(csvImportObjectTypeEnum);

        var csvConfiguration = new CsvConfiguration(CultureInfo.CurrentCulture)
        {
            Delimiter = ";",
            Encoding = Encoding.UTF8
        };

        using var memoryStream = new MemoryStream();
        using var streamWriter = new StreamWriter(memoryStream, Encoding.UTF8);

        using var csvWriter = new CsvWriter(streamWriter, csvConfiguration);

        // With no entity fields the result is an empty byte array, not even a header row.
        if (entityFields.Count <= 0)
        {
            return memoryStream.ToArray();
        }

        foreach (var field in entityFields)
        {
            csvWriter.WriteField(localizationProvider.GetLocalizedValue(field.FieldDisplayName));
        }

        csvWriter.NextRecord();

        // The header row is already written when this switch runs, so each export routine only
        // adds data rows under it.
        switch (csvImportObjectTypeEnum)
        {
            case CsvImportObjectTypeEnum.ActiveUsers:
                await exportActiveUsers(csvWriter);
                break;
            case CsvImportObjectTypeEnum.InventoryItems:
                await ExportInventoryItems(csvWriter, parentId);
                break;
        }

        streamWriter.Flush();
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Writes one row per active user, with all users included through DisplayAll. A failure is
    /// logged and swallowed, so the caller still gets the header and any rows written before the
    /// failure.
    /// </summary>
    private async Task exportActiveUsers(CsvWriter csvWriter)
    {
        try
        {
            var filter = new ActiveUsersFilterContract
            {
                DisplayAll = true,
            };

            var data = await userService.GetActiveUsers(filter);

            foreach (var item in data)
            {
                csvWriter.WriteField(item.Name);
                csvWriter.WriteField(item.Initials);
                // Open missions and roles are joined with commas inside a single field. The
                // semicolon delimiter keeps these commas from splitting the field.
                csvWriter.WriteField(string.Join(",", item.OpenMissions));
                csvWriter.WriteField(item.MainDepartmentName);
                csvWriter.WriteField(localizationProvider.GetLocalizedValue(EnumHelper.GetTranslationKey(item.TypeOfUser)));
                csvWriter.WriteField(string.Join(",", item.Roles));
                csvWriter.WriteField(item.LastActivityDate);
                csvWriter.NextRecord();
            }
        }
        catch (Exception ex)
        {
            logger.ErrorWithId(ex, "Could not write CSV Fields for ActiveUsers");
        }
    }


    /// <summary>
    /// Exports the stock of one landmark object. Without a landmark object id no rows are written.
    /// As with the user export, errors are logged and swallowed, so the output may be partial.
    /// </summary>
    private async Task ExportInventoryItems(CsvWriter csvWriter, Guid? landmarkObjectId)
    {
        try
        {
            if (landmarkObjectId is { } inventoryObjectId)
            {
                // int.MaxValue as the page size requests the full stock list in a single page.
                var filter = new PagedMaterialStockSortContract
                {
                    Take = int.MaxValue
                };

                var data = await inventoryService.GetStockForObject(inventoryObjectId, filter);

                foreach (var item in data.Items)
                {
                    csvWriter.WriteField(item.Name);
                    csvWriter.WriteField(item.Quantity);
                    csvWriter.WriteField(item.TargetQuantity);
                    csvWriter.WriteField(item.UnitOfMeasure);
                    // Dangerous goods are written as "1" or "0" rather than as a boolean text.
                    csvWriter.WriteField(item.DangerousGoods ? "1" : "0");
                    csvWriter.NextRecord();
                }
            }
        }
        catch (Exception ex)
        {
            logger.ErrorWithId(ex, "Could not write CSV Fields for ActiveUsers");
        }
    }

    /// <summary>
    /// Asks the uniqueness service for duplicate rows within the file. If it finds any, it throws
    /// one exception whose first error is the general "rows must be unique" message, followed by
    /// the per-row errors. Union drops errors that are equal to one already in the list.
    /// </summary>
    private void ValidateRowUniqueness<T>(List<T> loadedItems, bool hasHeaderRecord) where T : IFormInputContract
    {
        var uniquenessErrors = csvImportUniquenessValidationService.Check(loadedItems, hasHeaderRecord).ToList();
        if (uniquenessErrors.Any())
        {
            throw new ValidationErrorException(
                new[]
                {
                    new ValidationError
                    {
                        ClientMessage = new TranslatedClientMessage("CsvImport_RowsMustBeUnique")
                    }
                }.Union(uniquenessErrors));
        }
    }

    /// <summary>
    /// Writes the rows one at a time inside a synchronization event transaction and a data
    /// transaction. The data transaction is committed first, then the events, then the stored
    /// import status is cleared. The first row that fails throws, so neither commit is reached and
    /// the loop stops there.
    /// </summary>
    private async Task ImportLoadedRows<T>(List<T> loadedItems, IImportableEntityService<T> entityService, bool overwriteExistingItems)
        where T : IFormInputContract, ICsvImportContractWithRowNumber
    {
        using var eventTransaction = synchronizationMasterService.BeginEventTransaction();
        using var transaction = dataContextProvider.CreateTransactionScope();

        // Get all unique values needed for checking duplicities from all entities
        var uniqueValues = (await ((IUniqueEntityService)entityService).GetUniqueValues()) ?? new List<UniqueValueContract>();

        // The entity service is cast to IUniqueEntityService in the line above, so a service that
        // does not implement it fails here. The outer handler then turns that failure into a
        // validation error. A null result from GetUniqueValues is treated as an empty list, so
        // every row is added.
        foreach (var loadedItem in loadedItems)
        {
            var rowUniqueValueContract = loadedItem.GetUniqueValueContract();

            // A row whose unique values are empty is never matched, so it is always added as new.
            // Otherwise the first existing value set equal to the row's is taken as the row's
            // existing entity.
            var foundUniqueValueSet = rowUniqueValueContract.Values.IsNullOrEmpty() ? null : uniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));
            var csvImportFileRowNumber = loadedItem.CsvImportFileRowNumber;

            try
            {
                if (foundUniqueValueSet != null)
                {
                    // The existing id is copied into the row, so a later Edit, Restore or share
                    // call targets that stored entity.
                    loadedItem.Id = foundUniqueValueSet.Id;

                    // For administrative entities outside the Master role, a match that is not yet
                    // shared with the current department stations is shared instead of edited.
                    // This counts as an update, even when overwriting is off.
                    if (loadedItem is IHasAdministrativeDepartmentStationsContract administrativeEntity
                    && await HandleSyncExistingAdministrativeEntityImportAsync(administrativeEntity, entityService))
                    {
                        await IncreaseUpdatedCount();
                        continue;
                    }

                    // If overwriting is off, a match is only counted as skipped and the stored
                    // entity stays as it is.
                    if (overwriteExistingItems)
                    {
                        // Restoring first lets a matched entity that the service can restore
                        // become active again before the row's values are applied.
                        if (entityService is IRestorableEntityService restorableEntityService)
                        {
                            await restorableEntityService.Restore(foundUniqueValueSet.Id);
                        }

                        await entityService.Edit(loadedItem);
                        await IncreaseUpdatedCount();
                    }
                    else
                    {
                        await IncreaseSkippedCount();
                    }
                }
                else
                {
                    // New administrative entities get the default department stations, replacing
                    // any value that came from the file.
                    if (loadedItem is IHasAdministrativeDepartmentStationsContract entity)
                    {
                        entity.AdministrativeDepartmentStations = await administrativeEntityService.GetDefaultDepartmentStationIds();
                    }
                    await entityService.Add(loadedItem);
                    await IncreaseAddedCount();
                }
            }
            catch (Exception exception)
            {
                // Every row failure is rethrown as a validation error that starts with a message
                // carrying the file row number. A missing row number shows as 0. The original
                // validation errors follow it, or a single error built from the exception message.
                var commonValidationError = GetUpsertValidationError(csvImportFileRowNumber);
                if (exception is ValidationErrorException validationErrorException)
                {
                    throw new ValidationErrorException(new[]
                    {
                        commonValidationError,
                    }.Union(validationErrorException!.Errors!));
                }

                throw new ValidationErrorException(new[]
                {
                    commonValidationError,
                    GetValidationError(exception),
                });
            }
        }

        // Reached only when every row succeeded. FinishImport then clears the shared status, so
        // clients stop seeing a running import.
        await transaction.CommitAsync();
        await eventTransaction.Commit();
        await FinishImport();
    }

    /// <summary>
    /// Returns true only when the entity was newly shared, which tells the caller to count an
    /// update and skip Edit. A Master session, a service without administrative import support, or
    /// an entity that is already shared all return false. In those cases the normal overwrite or
    /// skip rules apply.
    /// </summary>
    private async Task<bool> HandleSyncExistingAdministrativeEntityImportAsync<T>(IHasAdministrativeDepartmentStationsContract entity, IImportableEntityService<T> entityService)
       where T : IFormInputContract, ICsvImportContractWithRowNumber
    {
        var userSession = await userSessionManager.GetCurrentUserSession();
        if (userSession.SynchronizationRole is SynchronizationRoleEnum.Master
            || entityService is not IImportableAdministrativeEntityService importable)
        {
            return false;
        }

        // entity.Id was set from the matched unique value set just before this call, so it has a
        // value here.
        var isShared = await importable.CheckEntityIsSharedWithCurrentDepartmentStations(entity.Id!.Value);
        if (isShared)
        {
            return false;
        }

        await importable.ShareEntityWithCurrentDepartmentStations(entity);
        return true;
    }

    /// <summary>
    /// Builds a plain client message from the exception. When there is an inner exception, its
    /// message follows on a new line.
    /// </summary>
    private ValidationError GetValidationError(Exception ex)
    {
        return new ValidationError
        {
            ClientMessage = ex.InnerException == null
                ? new PlainClientMessage(ex.Message)
                : new PlainClientMessage($"{ex.Message}\n{ex.InnerException!.Message}")
        };
    }

    /// <summary>
    /// Translated message whose RowNumber placeholder is filled with the row number, or "0" when
    /// the row number is null.
    /// </summary>
    private ValidationError GetUpsertValidationError(int? csvImportFileRowNumber)
    {
        return new ValidationError
        {
            ClientMessage = new TranslatedClientMessage("CsvImportEntityUpsertException", new Dictionary<string, string>
            {
                { "RowNumber", csvImportFileRowNumber.GetValueOrDefault().ToString() },
            })
        };
    }

    /// <summary>
    /// Sets all three counters to zero, stores the row total, and triggers a notification with
    /// value 0. Because 0 divides by 50, that notification always fires and announces an import
    /// with nothing processed yet.
    /// </summary>
    private async Task ClearCounters(int inputCount)
    {
        Skipped = 0;
        Updated = 0;
        Added = 0;
        InputCount = inputCount;
        await TrySendNotificationWhenCounterChanged(0);
    }

    /// <summary>
    /// Each increase passes the new value of that counter alone to the notification check, not the
    /// number of rows processed so far.
    /// </summary>
    private async Task IncreaseAddedCount()
    {
        Added++;
        await TrySendNotificationWhenCounterChanged(Added);
    }

    private async Task IncreaseUpdatedCount()
    {
        Updated++;
        await TrySendNotificationWhenCounterChanged(Updated);
    }

    private async Task IncreaseSkippedCount()
    {
        Skipped++;
        await TrySendNotificationWhenCounterChanged(Skipped);
    }

    /// <summary>
    /// When the check passes, the current totals go to the client notifier and are also stored in
    /// the import container. The user id is null when no session is found.
    /// </summary>
    private async Task TrySendNotificationWhenCounterChanged(int value)
    {
        if (CanSendNotification(value))
        {
            var userId = (await userSessionManager.GetCurrentUserSession())?.UserId;
            var importStatus = new ImportStatusChangedEvent(Added, Updated, Skipped, InputCount, userId);
            await csvImportClientNotifier.ImportStatusChanged(importStatus);
            await importCsvContainer.SetImportStatus(importStatus);
        }
    }

    /// <summary>
    /// Fires on every multiple of 50 and when the value equals the row total. With 120 rows of
    /// which 100 are added and 20 updated, notifications fire at 0, at Added 50 and at Added 100. A
    /// single counter never reaches 120, so there is no final notification, and FinishImport then
    /// clears the status.
    /// </summary>
    private bool CanSendNotification(int value)
    {
        return value % 50 == 0 || value == InputCount;
    }

    /// <summary>
    /// Public, so callers can clear the stored import status as well. It logs completion and sets
    /// the container's status to null.
    /// </summary>
    public async Task FinishImport()
    {
        logger.Info("Finished");
        await importCsvContainer.SetImportStatus(null);
    }
}
