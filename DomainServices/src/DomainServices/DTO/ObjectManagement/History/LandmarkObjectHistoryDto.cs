/*
 * Describes one recorded change to a landmark object field. It holds which object and field
 * changed, the values before and after as text and optionally as ids, how the change is rendered,
 * who made it and when.
 */
using Common.Enums;
using System;

namespace DomainServices.Dto.ObjectManagement.History;

public class LandmarkObjectHistoryDto
{
    public Guid Id { get; set; }
    public string LandmarkObjectName { get; set; }
    public Guid LandmarkObjectId { get; set; }
    /// <summary>
    /// The changed field is identified by a plain int rather than an enum.
    /// </summary>
    public int LandmarkObjectField { get; set; }
    public LoggableHistoryEntityEnum LandmarkObjectType { get; set; }
    public DateTime DateCreated { get; set; }
    public string ValueAfter { get; set; }
    public string ValueBefore { get; set; }
    /// <summary>
    /// Both value ids are nullable, so a change may carry only the text values.
    /// </summary>
    public Guid? ValueIdAfter { get; set; }
    public Guid? ValueIdBefore { get; set; }
    public HistoryObjectRenderTypeEnum RenderType { get; set; }
    public string UserName { get; set; }
    public DateTime DateModified { get; set; }
    public string LandmarkObjectNumber { get; set; }
}
