/*
 * Carries a mission's report type code and free-form named fields. Newtonsoft maps them to the
 * JSON names in the attributes.
 */
namespace Services.Messages.Internal.Reskriver;

using Newtonsoft.Json;
using System;
using System.Collections.Generic;

public class FormBMHReportObject
{
    #region Internal

    /// <summary>
    /// This field has no JsonProperty, so Newtonsoft uses the field name missionID.
    /// </summary>
    public Guid missionID;

    [JsonProperty("Meldungsart")]
    public int Meldungsart;

    [JsonProperty("fields")]
    public Dictionary<string, string> Fields { get; set; }

    #endregion Internal
}
