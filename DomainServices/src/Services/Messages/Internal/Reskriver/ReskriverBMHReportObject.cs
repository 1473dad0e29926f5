/*
 * Holds a mission's report sections as plain strings. Newtonsoft reads and writes each one under
 * the German JSON name in its attribute, including names with spaces, slashes and umlauts.
 * missionID keeps its field name.
 */
namespace Services.Messages.Internal.Reskriver;

using Newtonsoft.Json;
using System;

public class ReskriverBMHReportObject
{
    #region Internal

    public Guid missionID;

    [JsonProperty("Meldungsart")]
    public int Meldungsart;

    [JsonProperty("Einleitung")]
    public string Einleitung;

    [JsonProperty("Betroffene")]
    public string Betroffene;

    [JsonProperty("Einsatz")]
    public string Einsatz;

    [JsonProperty("Partnerbehörden/Unternehmen")]
    public string Partnerbehörden;

    [JsonProperty("Straßensperrung und ÖPNVs")]
    public string Straßensperrung;

    [JsonProperty("Pressekontakt")]
    public string PresseKontakt;

    #endregion Internal
}
