/*
 * Carries what a map needs to draw and describe one landmark object: coordinates, symbol, type,
 * status, address parts, notes and attached documents.
 */
using System;
using System.Collections.Generic;
using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Administration.LandmarkObjects;

public class LandmarkObjectMarkerDto
{
    public Guid LandmarkObjectId { get; set; }
    /// <summary>
    /// The coordinates are not nullable, so an unset position reads as zero.
    /// </summary>
    public double MapLongitude { get; set; }
    public double MapLatitude { get; set; }
    public Guid SymbolId { get; set; }
    public Guid LandmarkObjectTypeId { get; set; }
    public LandmarkObjectStatusEnum LandmarkObjectStatus { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// A string identifier that is separate from the Guid LandmarkObjectId.
    /// </summary>
    public string ObjectId { get; set; }
    public string? StreetAndNumberOrPoi { get; set; }
    public string? PostCode { get; set; }
    public string? City { get; set; }
    public string? Notes { get; set; }
    public List<LandmarkObjectMarkerDocumentDto> Documents { get; set; }
}
