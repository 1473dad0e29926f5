/*
 * Import form of an organogram abbreviation. After the base constructor copies the entity, the
 * symbol, radio channel and DepartamentStation ids are cleared and the related names are stored
 * instead. Each name is null when its navigation is null.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.PredefinedOrganogram;

namespace DomainServices.Contracts.Import
{
    /// <summary>
    /// Used to validate the Excel data.
    /// </summary>
    public class PredefinedOrganogramImportContract : PredefinedOrganogramEditContract
    {
        public PredefinedOrganogramImportContract()
        { }

        public PredefinedOrganogramImportContract(OrganogramAbbreviation organogramAbbreviation)
            : base(organogramAbbreviation)
        {
            SymbolId = null;
            RadioChannelId = null;
            DepartamentStationId = null;
            SymbolName = organogramAbbreviation.Symbol?.SymbolName;
            RadioChannelName = organogramAbbreviation.RadioChannel?.Name;
            DepartamentStationName = organogramAbbreviation.DepartmentStation?.Name;
        }

        public string? RadioChannelName { get; set; }

        public string? SymbolName { get; set; }

        public string? DepartamentStationName { get; set; }
    }
}
