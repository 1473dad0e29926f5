/*
 * Flat row for listing organogram entries. RadioChannel is a string rather than an object, and the
 * raw OrganogramAbbreviation type integer sits beside the three separate CanBe flags.
 */
using System;

namespace DomainServices.Contracts.Administration.PredefinedOrganogram
{
    public class PredefinedOrganogramGetAllContract
    {
        public Guid Id { get; set; }
        public Guid? SymbolId { get; set; }
        public byte[] SymbolImage { get; set; }
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public string RadioChannel { get; set; }
        public string SymbolLabel { get; set; }
        public int OrganogramAbbreviationType { get; set; }
        public bool CanBeSector { get; set; }
        public bool CanBeStaging { get; set; }
        public bool CanBeLeader { get; set; }
    }
}
