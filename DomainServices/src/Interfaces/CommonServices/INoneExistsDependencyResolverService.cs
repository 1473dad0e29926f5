/*
 * Resolves a Guid key to an optional Guid, with or without a Guid-to-string reference map.
 */
namespace Interfaces.CommonServices
{
    using System;
    using System.Collections.Generic;

    public interface INoneExistsDependencyResolverService
    {
        Guid? ResolveIfNotExists(Guid key, Dictionary<Guid, string> references);
        Guid? ResolveIfNotExists(Guid key);
    }
}
