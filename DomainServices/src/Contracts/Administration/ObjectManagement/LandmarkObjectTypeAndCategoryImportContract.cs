/*
 * Import row naming a landmark object type or category, with its symbol and the name of its parent
 * category. Duplicate checks are keyed on Name alone.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using System;
using System.Collections.Generic;

namespace Contracts.Administration.ObjectManagement
{
    public class LandmarkObjectTypeAndCategoryImportContract : IFormInputContract
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public Guid SymbolId { get; set; }
        public string? ParentCategoryName { get; set; }

        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id.GetValueOrDefault(), new List<string>() { Name });
        }

        /// <summary>
        /// The class has only this constructor and it sets all four values, so Id starts out
        /// non-null on every instance.
        /// </summary>
        public LandmarkObjectTypeAndCategoryImportContract(string name, Guid id, string? parentCategoryName, Guid symbolId)
        {
            Name = name;
            ParentCategoryName = parentCategoryName;
            Id = id;
            SymbolId = symbolId;

        }

    }
}
