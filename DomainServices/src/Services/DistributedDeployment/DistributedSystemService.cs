/*
 * Returns a random identifier that is fixed for the lifetime of each service instance.
 */
using System;

namespace Services.DistributedDeployment;

public class DistributedSystemService : IDistributedSystemService
{
    private readonly Guid instanceId = Guid.NewGuid();

    public Guid GetInstanceId()
    {
        return instanceId;
    }
}
