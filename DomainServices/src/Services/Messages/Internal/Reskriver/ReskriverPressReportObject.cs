/*
 * Holds a mission's press report sections as strings. The JSON names come from the attributes, so
 * for example Straßensperrung maps to "Straßensperrung und ÖPNVs", and missionID uses its field
 * name.
 */
namespace Services.Messages.Internal.Reskriver;

using Newtonsoft.Json;
using System;

public class ReskriverPressReportObject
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
