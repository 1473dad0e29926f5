/*
 * Builds CsvHelper configurations for two stages: a plain one for loading a file with its
 * delimiter, header flag and encoding, and an import one that carries a class map for a contract
 * type. The import path picks the contract type from the import object type. It then maps each
 * named field mapping onto the property of that name, using the mapping's position in the list as
 * the CSV column index. Contracts that carry a row number get an extra member that reads column 0
 * through a RowNumberConverter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

using CsvHelper.Configuration;

using Common.Enums.EntityEnums;

using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Reports;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Interfaces.Administration.CsvImport;
using DomainServices.Contracts.Administration.Victims;
using Contracts.LogisticModule;

using CsvHelper;
using CsvHelper.TypeConversion;

namespace DomainServices.Services.Administration.CsvImport;

internal class CsvConfigurationService : ICsvConfigurationService
{
    private readonly ICsvHelperExceptionStore csvHelperExceptionStore;

    public CsvConfigurationService(ICsvHelperExceptionStore csvHelperExceptionStore)
    {
        this.csvHelperExceptionStore = csvHelperExceptionStore;
    }

    /// <summary>
    /// No class map is registered here, so records read with this configuration are not bound to a
    /// contract type.
    /// </summary>
    public CsvConfiguration Get(LoadCsvFileContract loadCsvFileContract)
    {
        var csvConfiguration = new CsvConfiguration(CultureInfo.InvariantCulture)
        {
            Delimiter = loadCsvFileContract.Delimiter,
            HasHeaderRecord = loadCsvFileContract.HasHeaderRecord,
            Encoding = CsvImportFileEncodingEnumHelper.GetTextEncoding(loadCsvFileContract.Encoding),
        };

        return csvConfiguration;
    }

    public CsvConfiguration Get(ImportCsvFileContract importCsvFileContract, List<FieldInfoContract> entityFields)
    {
        // An import object type not listed here yields null instead of a configuration.
        return importCsvFileContract.ImportObjectType switch
        {
            CsvImportObjectTypeEnum.RadioChannel => Get<RadioChannelFormInputContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.CommunicationDevice => Get<CommunicationDeviceFormInputContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.AlarmKeyword => Get<FormAlarmKeywordInputContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.Resource => Get<CsvImportAddEditResourceContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.Personnel => Get<CsvImportPersonnelFormInputContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.ResourceType => Get<FormResourceTypeInputContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.LandmarkObject => Get<CsvImportLandmarkObjectInputContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.LandmarkObject_Contact_Department => Get<CsvImportLandmarkObjectContactDepartmentFormContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.LandmarkObject_Contact_Person => Get<CsvImportLandmarkObjectContactPersonFormContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.MessageAbbreviation => Get<MessageAbbreviationFormInputContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.Report => Get<ReportFormInputContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.Victim => Get<AddEditVictimContract>(importCsvFileContract, entityFields),
            CsvImportObjectTypeEnum.InventoryItems => Get<UpdateStockContract>(importCsvFileContract, entityFields),
            _ => null,
        };
    }

    private CsvConfiguration Get<T>(ImportCsvFileContract importCsvFileContract, List<FieldInfoContract> entityFields)
    {
        // Members are added to this empty map one at a time below instead of being auto-mapped.
        var csvMapper = new DefaultCsvClassMap<T>();
        var properties = typeof(T).GetProperties();

        // The row-number member is added first, and only for contracts that implement
        // ICsvImportContractWithRowNumber and also expose a CsvImportFileRowNumber property.
        if (typeof(ICsvImportContractWithRowNumber).IsAssignableFrom(typeof(T)))
        {
            var memberMapForRowNumber = GetMemberMapForRowNumber<T>(properties, importCsvFileContract.HasHeaderRecord);

            if (memberMapForRowNumber != null)
            {
                csvMapper.MemberMaps.Add(memberMapForRowNumber);
            }
        }

        foreach (var fieldMapping in importCsvFileContract.FieldMappings)
        {
            // A mapping without an entity field leaves its column unread, but it still counts
            // toward the positions of later mappings, because the index comes from the full list.
            if (string.IsNullOrEmpty(fieldMapping.EntityFieldName))
            {
                continue;
            }

            var property = GetProperty<T>(properties, fieldMapping.EntityFieldName);

            if (property != null)
            {
                // The column index is the mapping's position in FieldMappings; for example, the
                // third mapping reads column 2.
                var memberMap = MemberMap.CreateGeneric(typeof(T), property).Index(importCsvFileContract.FieldMappings.IndexOf(fieldMapping), -1);

                // A value-type property gets its default, such as 0 for int or false for bool,
                // which CsvHelper uses when the cell is empty; reference types and nullable types
                // give null and get no default.
                var defaultValue = GetDefaultValue(property.PropertyType);

                if (defaultValue != null)
                {
                    memberMap = memberMap.Default(defaultValue);
                }

                csvMapper.MemberMaps.Add(memberMap);
            }
        }

        // Reading exceptions are handed to the store's Add method, whose return value tells
        // CsvHelper whether to rethrow.
        var result = new CsvConfigurationWithFieldMappings(CultureInfo.InvariantCulture, importCsvFileContract.FieldMappings, entityFields)
        {
            Delimiter = importCsvFileContract.Delimiter,
            HasHeaderRecord = importCsvFileContract.HasHeaderRecord,
            ReadingExceptionOccurred = csvHelperExceptionStore.Add,
        };

        result.RegisterClassMap(csvMapper);

        return result;
    }

    private object GetDefaultValue(Type t)
    {
        return t.IsValueType ? Activator.CreateInstance(t) : null;
    }

    /// <summary>
    /// GetProperties can list two properties with the same name when a derived type hides a base
    /// property, and a plain name lookup would then be ambiguous; in that case the property
    /// declared on T itself is preferred, otherwise the first match is used.
    /// </summary>
    private PropertyInfo GetProperty<T>(PropertyInfo[] properties, string entityFieldName)
    {
        var propertiesWithCorrectName = properties.Where(x => x.Name == entityFieldName);

        if (propertiesWithCorrectName.Count() > 1)
        {
            var concretePropertyMatchingClassAndPropertyName = propertiesWithCorrectName.Where(x => x.DeclaringType == typeof(T)).FirstOrDefault();

            return concretePropertyMatchingClassAndPropertyName ?? propertiesWithCorrectName.FirstOrDefault();
        }
        else
        {
            // With zero or one match, the name is looked up directly and returns null when T has
            // no such property, so the caller skips that mapping.
            return typeof(T).GetProperty(entityFieldName);
        }
    }

    private MemberMap GetMemberMapForRowNumber<T>(PropertyInfo[] properties, bool csvHasHeaderRecord)
    {
        var property = GetProperty<T>(properties, @"CsvImportFileRowNumber");

        if (property != null)
        {
            // This member always reads column 0; the header flag goes to the converter and does
            // not change the index.
            return MemberMap.CreateGeneric(typeof(T), property).Index(0, -1).TypeConverter(new RowNumberConverter(csvHasHeaderRecord));
        }

        return null;
    }

    /// <summary>
    /// Empty class map whose member maps are filled in by code instead of Map calls.
    /// </summary>
    protected class DefaultCsvClassMap<T> : ClassMap<T>
    {
        /// <summary>
        /// Providing this parameter-less constructor will prevent CsvHelper from failing with a null reference exception when it internally calls Clone.
        /// </summary>
        public DefaultCsvClassMap()
        {
        }
    }
}
