/*
 * Option entry for an organogram form's abbreviation choice. It holds the text and name plus the
 * contact, radio and symbol details of an area, and has no logic. The parameterless constructor
 * serves reflection-based conversion.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramFormAbbreviationContract
    {
        public Guid Id { get; set; }
        public Guid? DepartmentStationId { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }
        public string? Information{ get; set; }
        public string RadioCall { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public Guid? SymbolId { get; set; }
        public string RadioChannel { get; set; }
        /// <summary>
        /// The leading channel names may be null, unlike RadioChannel, which is declared
        /// non-nullable.
        /// </summary>
        public string? SectorLeadingChannel { get; set; }
        public string? StagingLeadingChannel { get; set; }
        public string? SymbolLabel { get; set; }

        /// <summary>
        /// Only for reflection usage when converting to tipped data
        /// </summary>
        public GetOrganogramFormAbbreviationContract()
        {
            
        }

    }
}
