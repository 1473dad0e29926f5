/*
 * Adds no members to BaseJobItemResultDto; it only gives the result its own type.
 */
using DomainServices.Dto.HostedServices;

namespace DomainServices.Dto.Messages.RequestHandling
{

    public class MessageChangeNotifierResultDto : BaseJobItemResultDto
    {
    }
}
