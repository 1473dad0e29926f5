/*
 * Result of a numbering job: the local and global numbers for a message, plus its optional mission
 * and its site.
 */
using System;
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Container.MessageNumbering;

public class AssignMessageNumberResultDto : BaseJobItemResultDto
{
    public string? LocalNumber { get; set; }
    public string? GlobalNumber { get; set; }
    public Guid MessageId { get; set; }
    public Guid? MissionId { get; set; }
    public Guid SiteId { get; set; }
}
