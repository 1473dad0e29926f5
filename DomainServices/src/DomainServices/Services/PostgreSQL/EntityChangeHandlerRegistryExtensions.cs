/*
 * Builds a comma-separated list of quoted public-schema table identifiers from the registry's
 * watched table names, for use in a publication statement.
 */
using System.Linq;

namespace DomainServices.Services.PostgreSQL;

public static class EntityChangeHandlerRegistryExtensions
{
    public static string BuildPublicationTablesList(this DomainServices.Interfaces.ChangeHandling.IEntityChangeHandlerRegistry registry)
    {
        // Doubling embedded double quotes keeps each name a single quoted identifier.
        var tableNames = registry.GetWatchedTableNames().Select(name => $"public.\"{name?.Replace("\"", "\"\"")}\"");
        return string.Join(", ", tableNames);
    }
}
