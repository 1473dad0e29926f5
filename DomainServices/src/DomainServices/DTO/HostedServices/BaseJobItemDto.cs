using System;

namespace DomainServices.Dto.HostedServices
{
    /// <summary>
    /// Base class for the data transfer object for background jobs
    /// </summary>
    public abstract class BaseJobItemDto
    {
        /// <summary>
        /// Unique identifier for each job item
        /// </summary>
        public Guid JobItemId { get; private set; }

        /// <summary>
        /// Site the job belongs to; set only by the constructor.
        /// </summary>
        public Guid SiteId { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public BaseJobItemDto(Guid siteId)
        {
            // Each instance gets a fresh ID, even when two jobs carry the same key from GetKeyId.
            JobItemId = Guid.NewGuid();
            SiteId = siteId;
        }

        /// <summary>
        /// This method can be used to obtain the ID of the objects we assume referents for.
        /// </summary>
        /// <returns>referential object id</returns>
        public abstract Guid GetKeyId();
    }
}
