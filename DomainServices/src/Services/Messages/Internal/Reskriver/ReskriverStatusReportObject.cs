/*
 * Holds a mission's status report sections as strings. Several field names differ from their JSON
 * names; for example, Gefahrenlage maps to "Gefahren- und Schadenlage" and Sonstiges to "Besondere
 * Vorkommnisse/Sonstiges".
 */
namespace Services.Messages.Internal.Reskriver;

using Newtonsoft.Json;
using System;

public class ReskriverStatusReportObject
{
    #region Internal

    public Guid missionID;

    [JsonProperty("Meldungsart")]
    public int Meldungsart;

    [JsonProperty("Allgemeine Lage")]
    public string AllgemeineLage;

    [JsonProperty("Gefahren- und Schadenlage")]
    public string Gefahrenlage;

    [JsonProperty("Eigene Lage")]
    public string EigeneLage;

    [JsonProperty("Lageentwicklung/Prognose")]
    public string Prognose;

    [JsonProperty("Presse- und Medienlage")]
    public string PresseLage;

    [JsonProperty("Besondere Vorkommnisse/Sonstiges")]
    public string Sonstiges;

    #endregion Internal
}
