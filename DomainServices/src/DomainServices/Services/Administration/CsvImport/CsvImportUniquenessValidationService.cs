/*
 * Finds rows of an imported CSV whose unique-value contracts equal another row's, and turns each
 * group of matching rows into one translated validation error. Rows are numbered as they appear in
 * the file. Items with no unique values are left out. Every remaining item is compared against all
 * the others.
 */
using Common;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using DomainServices.Interfaces.Administration.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Services.Administration.CsvImport
{
    internal class CsvImportUniquenessValidationService : ICsvImportUniquenessValidationService
    {
        public IEnumerable<ValidationError> Check<T>(IEnumerable<T> loadedItems, bool hasHeaderRecord) where T : IFormInputContract
        {
            // Row numbers are 1-based and shifted past the header, so with a header the first item
            // (index 0) is row 2. Without one it is row 1.
            var items = loadedItems
                .Select((x, index) => (RowNumber: hasHeaderRecord ? index + 2 : index + 1, Item: x, ItemUniqueValueContract: x.GetUniqueValueContract()))
                .Where(i => !i.ItemUniqueValueContract.Values.IsNullOrEmpty())
                .ToList();
            

            // Matching uses the contract's Equals. For example, if rows 2 and 5 share values, both
            // rows yield RowNumbers "2, 5".
            var validationErrors = items
                .Select(i => new { i.RowNumber, i.Item, i.ItemUniqueValueContract, DuplicatedItems = items.Where(o => o.RowNumber != i.RowNumber && o.ItemUniqueValueContract.Equals(i.ItemUniqueValueContract)) })
                .Where(x => x.DuplicatedItems.Any())
                .Select(i => new { i.RowNumber, i.Item, i.ItemUniqueValueContract, i.DuplicatedItems, RowNumbers = string.Join(", ", new[] { i.RowNumber }.Union(i.DuplicatedItems.Select(x => x.RowNumber)).OrderBy(x => x)) });

            if (validationErrors.Any())
            {
                // DistinctBy on the joined row list collapses those mirrored entries into one
                // error per group of duplicates.
                return validationErrors.DistinctBy(x => x.RowNumbers).Select(x =>
                new ValidationError
                {
                    ClientMessage = new TranslatedClientMessage("CsvImport_RowsUniquenessDetails", new Dictionary<string, string>
                    {
                        { "rows", x.RowNumbers },
                        { "values", string.Join(", ", x.ItemUniqueValueContract.Values) }
                    })
                });
            }

            return Enumerable.Empty<ValidationError>();
        }
    }
}
