/*
 * Base class for the results of background jobs, carrying a settable success flag.
 */
namespace DomainServices.Dto.HostedServices
{
    public abstract class BaseJobItemResultDto
    {
        public bool Success { get; set; }
    }
}
