/*
 * Holds one victim row for a report. Triage, number, gender, names, sector, destination, date,
 * location, transport type and addresses are display strings, alongside an intensive care flag.
 */
using DomainModel.Entitites;

namespace DomainServices.Dto.Reports;

public class VictimItemReportDto
{
    public string VictimTriageText { get; set; }
    public string Prefix { get; set; }
    public string VictimNo { get; set; }
    public string VictimGenderText { get; set; }
    public string VictimName { get; set; }
    public string VictimSurname { get; set; }
    public string Sector { get; set; }
    public string SectorAbbreviation { get; set; }
    public string Destination { get; set; }
    public string DateStringToReport { get; set; }
    public bool IsIntensiveCare { get; set; }
    public string VictimLocationText { get; set; }
    public string TransportTypeAsString { get; set; }
    public string HomeAdress { get; set; }
    public string MapAdress { get; set; }
    /// <summary>
    /// Unlike the other members, this holds a MissionResource entity reference rather than a
    /// formatted value, and it may be null.
    /// </summary>
    public MissionResource TransportResource { get; set; }
}
