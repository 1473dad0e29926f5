using System;

namespace Services.DistributedDeployment
{
    /// <summary>
    /// Identifies this running instance when several instances are deployed.
    /// </summary>
    public interface IDistributedSystemService
    {
        /// <summary>
        /// Gets the instance id of the running API servce service
        /// </summary> 
        Guid GetInstanceId();
    }
}
