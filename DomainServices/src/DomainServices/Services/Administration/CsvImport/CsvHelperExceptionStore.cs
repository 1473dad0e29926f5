/*
 * Turns CsvHelper reading exceptions into import error records and collects them in Errors. Add
 * records an error only when the reader configuration is a CsvConfigurationWithFieldMappings,
 * using the failing column's mapping to find the matching entity field. Add returns false whether
 * or not an error was recorded.
 */
using Common.Enums;

using CsvHelper;

using DomainServices.Contracts.Administration.CsvImport;
using DomainServices.Interfaces.Administration.CsvImport;

namespace DomainServices.Services.Administration.CsvImport
{
    public class CsvHelperExceptionStore : ICsvHelperExceptionStore
    {
        /// <summary>
        /// Errors builds up over every Add call and is never cleared here.
        /// </summary>
        public List<ImportErrorContract> Errors { get; private set; }

        public CsvHelperExceptionStore()
        {
            Errors = new List<ImportErrorContract>();
        }

        public bool Add(CsvHelperException ex)
        {
            // A missing configuration counts as having no header row.
            bool hasHeaderRecord = ex.ReadingContext.ReaderConfiguration?.HasHeaderRecord ?? false;

            if (ex.ReadingContext.ReaderConfiguration is CsvConfigurationWithFieldMappings csvConfigurationWithFieldMappings)
            {
                var fieldInfoContract = GetFieldInfoContract(ex, csvConfigurationWithFieldMappings);

                // With a header, row 5 becomes 4, so rows are counted without the header. CsvField
                // is the header name at the failing column, or else the index as text, such as
                // "3".
                var importErrorContract = new ImportErrorContract
                {
                    Row = hasHeaderRecord ?
                        ex.ReadingContext.Row - 1 : ex.ReadingContext.Row,
                    Column = ex.ReadingContext.CurrentIndex,
                    CsvField = hasHeaderRecord ?
                        ex.ReadingContext.HeaderRecord[ex.ReadingContext.CurrentIndex] : ex.ReadingContext.CurrentIndex.ToString(),
                    CsvColumnMappingField = fieldInfoContract?.FieldDisplayName,
                    Value = ex.ReadingContext.Record[ex.ReadingContext.CurrentIndex],
                    CustomError = fieldInfoContract?.AvailableValues?.Any() == true
                        ? CsvImportCustomErrorEnum.CouldNotFindMappedValue
                        : null
                };

                Errors.Add(importErrorContract);

                //CSVHelper Continue Skip processing of the row and continue with the next row.
                return false;
            }
            return false;
        }

        private FieldInfoContract GetFieldInfoContract(CsvHelperException ex, CsvConfigurationWithFieldMappings csvConfigurationWithFieldMappings)
        {
            // FieldMappings is indexed by CSV column position; the first entity field whose name
            // matches is used, else null.
            FieldMappingContract csvColumnMappingField = csvConfigurationWithFieldMappings.FieldMappings[ex.ReadingContext.CurrentIndex];
            FieldInfoContract? fieldInfoContract = csvConfigurationWithFieldMappings.EntityFields.FirstOrDefault(x => x.FieldName == csvColumnMappingField.EntityFieldName);
            if (fieldInfoContract != null)
            {
                return fieldInfoContract;
            }
            return null;
        }
    }
}
