/*
 * Attachment update for a template message: existing archive files are referenced by id, new
 * uploads arrive as form files, and either list may be null.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Edit;

public class EditSimulationItemMessageAttachmentsContract
{
    public Guid SimulationMessageId { get; set; }
    public Guid SimulationTemplateId { get; set; }
    
    public IEnumerable<Guid>? DocumentArchiveFilesId { get; set; }
    public IEnumerable<IFormFile>? Files { get; set; }
}
