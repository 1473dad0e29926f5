/*
 * Describes one document attached to a landmark marker: its archive file id, extension and name.
 */
using System;

namespace DomainServices.Dto.Administration.LandmarkObjects;

public class LandmarkObjectMarkerDocumentDto
{
    public Guid DocumentArchiveFileId { get; set; }
    public string FileExtension { get; set; }
    public string Name { get; set; }
}
