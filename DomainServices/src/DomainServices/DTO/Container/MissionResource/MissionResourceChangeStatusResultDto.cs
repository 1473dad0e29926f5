/*
 * Result type for the status-change job; it adds nothing to the base result.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Container.MissionResource;

public class MissionResourceChangeStatusResultDto : BaseJobItemResultDto
{
}
