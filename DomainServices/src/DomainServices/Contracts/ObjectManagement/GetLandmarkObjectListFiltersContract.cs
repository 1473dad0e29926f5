/*
 * Holds the values a landmark object list can be filtered by: strings for codes, cities, ids,
 * abbreviations, names and addresses, and entity contracts for types, categories and special
 * equipment.
 */
using DomainServices.Contracts.Common;
using System.Collections.Generic;

namespace DomainServices.Contracts.ObjectManagement
{
    public class GetLandmarkObjectListFiltersContract
    {
        public List<string>? PostCodes { get; set; }
        public List<string>? Cities { get; set; }
        public List<BaseEntityContract>? Types { get; set; }
        public List<string>? ObjectIds { get; set; }
        public List<string>? Abbreviations { get; set; }
        public List<string>? Names { get; set; }
        /// <summary>
        /// The setter is internal, so only code in this assembly can fill Addresses, unlike the
        /// other lists.
        /// </summary>
        public List<string>? Addresses { get; internal set; }
        public List<DomainServices.Contracts.Administration.SpecialEquipments.GetSpecialEquipmentContract>? Equipment { get; set; }
        public List<BaseEntityContract>? Categories { get; set; }
    }
}
